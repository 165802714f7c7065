/*
 * Shows window 11 while the local player's pet is inside this volume and hides it again on exit.
 * Pets owned by other players are ignored.
 */
using UnityEngine;

public class MiniTownOnLine_Slide_Trigger_2 : MonoBehaviour {
	
	public MiniTownOnLine_UI mGUI;
	
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			if (other.GetComponent<PhotonView>().isMine) {
                mGUI.window[11].SetActive(true);
            }
        }
	}
	
	void OnTriggerExit (Collider other) {
		if (other.tag == "Player") {
			if (other.GetComponent<PhotonView>().isMine) {
                mGUI.window[11].SetActive(false);
			}
		}
	}
	
}
