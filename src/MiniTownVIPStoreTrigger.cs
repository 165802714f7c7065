/*
 * A Player-tagged collider entering swaps GUI windows 0 and 11 for window 18 and hides the banner
 * ad; exiting brings them and the banner back.
 */
using UnityEngine;

public class MiniTownVIPStoreTrigger : MonoBehaviour {
	public MiniTownGUI mGUI;
	
	private void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			mGUI.window[0].SetActive(false);
			mGUI.window[18].SetActive(true);
			mGUI.window[11].SetActive(false);
			
			AdMob_Ads_Manager.HideBanner();
		}
	}

	private void OnTriggerExit (Collider other) {
		if (other.tag == "Player") {
			mGUI.window[0].SetActive(true);
			mGUI.window[18].SetActive(false);
			mGUI.window[11].SetActive(true);
			
			AdMob_Ads_Manager.ShowBanner();
		}
	}
}
