/*
 * While a Player-tagged collider whose PhotonView is owned locally is inside, GUI window 12
 * replaces window 1 and the banner ad is hidden; exiting reverses both.
 */
using UnityEngine;

public class MiniTownOffLineTownPortalTrigger : MonoBehaviour {
	public MiniTownOnLine_UI mGUI;
	
	private void OnTriggerEnter (Collider other) {
		if (other.tag == "Player" && other.GetComponent<PhotonView>().isMine) {
			mGUI.window[1].SetActive(false);
			mGUI.window[12].SetActive(true);
			
			AdMob_Ads_Manager.HideBanner();
		}
	}

	private void OnTriggerExit (Collider other) {
		if (other.tag == "Player" && other.GetComponent<PhotonView>().isMine) {
			mGUI.window[1].SetActive(true);
			mGUI.window[12].SetActive(false);
			
			AdMob_Ads_Manager.ShowBanner();
		}
	}
}
