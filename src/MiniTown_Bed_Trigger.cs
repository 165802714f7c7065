/*
 * Any collider entering shows GUI window 24, and leaving hides it, whatever its tag.
 */
using UnityEngine;

public class MiniTown_Bed_Trigger : MonoBehaviour {
	public MiniTownGUI mGUI;
	
	private void OnTriggerEnter (Collider other) {
		mGUI.window[24].SetActive(true);
	}

	private void OnTriggerExit (Collider other) {
		mGUI.window[24].SetActive(false);
	}
}
