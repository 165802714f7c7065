/*
 * When a Player-tagged collider enters, GUI window 4 replaces windows 0 and 11 and the banner ad
 * is hidden; leaving restores both windows and the banner.
 */
using UnityEngine;

public class MiniTownMinigamesTrigger : MonoBehaviour {
	public MiniTownGUI mGUI;
	
	private void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			mGUI.window[0].SetActive(false);
			mGUI.window[4].SetActive(true);
			mGUI.window[11].SetActive(false);
			
			AdMob_Ads_Manager.HideBanner();
		}
	}

	private void OnTriggerExit (Collider other) {
		if (other.tag == "Player") {
			mGUI.window[0].SetActive(true);
			mGUI.window[4].SetActive(false);
			mGUI.window[11].SetActive(true);
			
			AdMob_Ads_Manager.ShowBanner();
		}
	}
}
