/*
 * Hands the local player's pet the next checkpoint's Transform as it passes this slide checkpoint.
 */
using UnityEngine;

public class MiniTownOnLine_Slide_Checkpoint : MonoBehaviour {
	
	public Transform nextCheckPointCoordinates;

	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			if (other.GetComponent<PhotonView>().isMine) {
				other.SendMessage("SlideCheckPoint",nextCheckPointCoordinates, SendMessageOptions.RequireReceiver);
			}
		}
	}
	
}
