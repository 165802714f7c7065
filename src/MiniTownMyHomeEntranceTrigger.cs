/*
 * Moves an entering Player-tagged object to a fixed spot and puts the main camera four units above
 * that spot.
 */
using UnityEngine;

public class MiniTownMyHomeEntranceTrigger : MonoBehaviour {
	public MiniTownGUI mGUI;
	
	private void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			other.transform.position = new Vector3(90f, 1f, 128f);
			Camera.main.transform.position = new Vector3(90f, 5f, 128f);
		}
	}
}
