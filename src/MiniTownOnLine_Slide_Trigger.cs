/*
 * Shows window 8 while the local player's pet stands inside this volume and hides it when the pet
 * leaves. Other players' pets are ignored.
 */
using UnityEngine;

public class MiniTownOnLine_Slide_Trigger : MonoBehaviour {
	
	public MiniTownOnLine_UI mGUI;
	
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			if (other.GetComponent<PhotonView>().isMine) {
                mGUI.window[8].SetActive(true);
            }
        }
	}
	
	void OnTriggerExit (Collider other) {
		if (other.tag == "Player") {
			if (other.GetComponent<PhotonView>().isMine) {
                mGUI.window[8].SetActive(false);
			}
		}
	}
	
}
