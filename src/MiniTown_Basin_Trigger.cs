/*
 * Shows GUI window 25 while any collider is inside the trigger, since no tag is checked.
 */
using UnityEngine;

public class MiniTown_Basin_Trigger : MonoBehaviour {
	public MiniTownGUI mGUI;
	
	private void OnTriggerEnter (Collider other) {
		mGUI.window[25].SetActive(true);
	}

	private void OnTriggerExit (Collider other) {
		mGUI.window[25].SetActive(false);
	}
}
