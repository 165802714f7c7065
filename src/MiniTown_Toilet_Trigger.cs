/*
 * Shows GUI window 26 while any collider is inside the trigger, with no tag check.
 */
using UnityEngine;

public class MiniTown_Toilet_Trigger : MonoBehaviour {
	public MiniTownGUI mGUI;
	
	private void OnTriggerEnter (Collider other) {
		mGUI.window[26].SetActive(true);
	}

	private void OnTriggerExit (Collider other) {
		mGUI.window[26].SetActive(false);
	}
}
