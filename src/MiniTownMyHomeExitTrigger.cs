/*
 * Sends an entering Player-tagged object to a fixed spot, with the main camera placed four units
 * higher.
 */
using UnityEngine;

public class MiniTownMyHomeExitTrigger : MonoBehaviour {
	public MiniTownGUI mGUI;
	
	private void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			other.transform.position = new Vector3(-2f, 1f, 130f);
			Camera.main.transform.position = new Vector3(-2f, 5f, 130f);
		}
	}
}
