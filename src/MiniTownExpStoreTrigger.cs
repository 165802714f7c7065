/*
 * While the player is inside this trigger, window 12 replaces window 11 and the banner ad is
 * hidden; leaving swaps them back and shows the banner.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniTownExpStoreTrigger : MonoBehaviour
{
    public MiniTownGUI mGUI;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            mGUI.window[12].SetActive(true);
            mGUI.window[11].SetActive(false);
            AdMob_Ads_Manager.HideBanner();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            mGUI.window[12].SetActive(false);
            mGUI.window[11].SetActive(true);
            AdMob_Ads_Manager.ShowBanner();
        }
    }
}
