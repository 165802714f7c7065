/*
 * While the local player's own object is inside this trigger, window 15 replaces window 1, the
 * banner ad is hidden and mGUI.apartment holds this door's number. Leaving restores both. The
 * isMine check stops other players' pets from opening the window.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class MiniTownApartmentEntranceTrigger : MonoBehaviour
{
    public MiniTownOnLine_UI mGUI;
    public int apartment_Number;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && other.GetComponent<PhotonView>().isMine)
        {
            mGUI.window[1].SetActive(false);
            mGUI.window[15].SetActive(true);
            mGUI.apartment = apartment_Number;
            AdMob_Ads_Manager.HideBanner();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player" && other.GetComponent<PhotonView>().isMine)
        {
            mGUI.window[1].SetActive(true);
            mGUI.window[15].SetActive(false);
            AdMob_Ads_Manager.ShowBanner();
        }
    }
}
