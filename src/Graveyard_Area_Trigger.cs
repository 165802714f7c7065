/*
 * Turns the local player's arrival here into death. It closes window 9 if open, locks the
 * resurrect button, and records the current pet as dead both in memory and in saved prefs. It then
 * has the pet and the main camera run their death handlers.
 */
using UnityEngine;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

public class Graveyard_Area_Trigger : MonoBehaviour {
	
	public MiniTownOnLine_UI mGUI;

    void OnTriggerEnter(Collider other) {

        if (other.tag == "Player") {

            if (other.GetComponent<PhotonView>().isMine) {

				if (mGUI.window[9].activeSelf) {

					mGUI.window[9].SetActive(false);

				}

				mGUI.ressurect_Button.interactable = false;
				PetData.isPlayerDead = 1;
				ObscuredPrefs.SetInt("IsPlayer_"+PetData.petToPlay+" _Dead",1);

                other.SendMessage("Ressurection", SendMessageOptions.RequireReceiver);

                Debug.Log("Graveyard Zone Enter");
                // This is the same point Graveyard_Falling_Respawn_Trigger sends players back to.
                Camera.main.transform.position = new Vector3 (-200f,2f,120f);

                Camera.main.SendMessage("Dead_Effect", 1, SendMessageOptions.RequireReceiver);
                Camera.main.SendMessage("Show_Dead_Counter_Window", 1, SendMessageOptions.RequireReceiver);

            }

        }
		
	}
	
}
