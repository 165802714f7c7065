/*
 * Makes the local player's pet invulnerable while it is inside this trigger volume. It also hides
 * UI window 9 on entry and shows it again on exit.
 */
using UnityEngine;

public class Safe_Area_Trigger : MonoBehaviour
{
    public MiniTownOnLine_UI mGUI;

    
    private void OnTriggerEnter(Collider other)
    {
        // Only the pet owned by this client counts, so other players walking through never change
        // this client's UI or their own damage flag.
        if(other.tag == "Player" && other.GetComponent<PhotonView>().isMine)
        {
            if(mGUI.window[9].activeSelf)
            {
                mGUI.window[9].SetActive(false);
            }
            // MakeInvulnerable and MakeVulnerable are private methods on MultiplayerPet_Init that
            // are reached through SendMessage.
            other.SendMessage("MakeInvulnerable", SendMessageOptions.RequireReceiver);
            Debug.Log("Safe Zone Enter");
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.tag == "Player" && other.GetComponent<PhotonView>().isMine)
        {
            if(!mGUI.window[9].activeSelf)
            {
                mGUI.window[9].SetActive(true);
            }
            other.SendMessage("MakeVulnerable", SendMessageOptions.RequireReceiver);
            Debug.Log("Safe Zone Exit");
        }
    }
}
