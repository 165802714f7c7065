/*
 * While the local player's own object is inside, window 16 replaces window 1, the banner ad is
 * hidden and mGUI.apartment takes this apartment's number. Leaving the trigger swaps the windows
 * back and shows the banner; other players' pets are ignored through isMine.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class MiniTownApartmentExitTrigger : MonoBehaviour
{
    public MiniTownOnLine_UI mGUI;
    public int apartment_Number;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && other.GetComponent<PhotonView>().isMine)
        {
            mGUI.window[1].SetActive(false);
            mGUI.window[16].SetActive(true);
            mGUI.apartment = apartment_Number;
            AdMob_Ads_Manager.HideBanner();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player" && other.GetComponent<PhotonView>().isMine)
        {
            mGUI.window[1].SetActive(true);
            mGUI.window[16].SetActive(false);
            AdMob_Ads_Manager.ShowBanner();
        }
    }
}
