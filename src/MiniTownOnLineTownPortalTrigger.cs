/*
 * While a Player-tagged collider is inside the trigger, GUI window 28 replaces windows 0 and 11
 * and the banner ad is hidden; on exit the windows and banner are restored.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MiniTownOnLineTownPortalTrigger : MonoBehaviour {
	public MiniTownGUI mGUI;
	
	private void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			mGUI.window[0].SetActive(false);
			mGUI.window[28].SetActive(true);
			mGUI.window[11].SetActive(false);
			
			AdMob_Ads_Manager.HideBanner();
		}
	}

	private void OnTriggerExit (Collider other) {
		if (other.tag == "Player") {
			mGUI.window[0].SetActive(true);
			mGUI.window[28].SetActive(false);
			mGUI.window[11].SetActive(true);
			
			AdMob_Ads_Manager.ShowBanner();
		}
	}
}
