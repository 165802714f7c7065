/*
 * Swaps the town UI for the fashion shop window (5) and hides the banner ad while a Player-tagged
 * collider is inside; leaving restores windows 0 and 11 and the banner.
 */
using UnityEngine;

public class MiniTownFashionShopTrigger : MonoBehaviour
{
    public MiniTownGUI mGUI;

    private void OnTriggerEnter(Collider other)
    {
        // Other colliders change nothing, on entry or on exit.
        if (other.tag != "Player")
        {
            return;
        }
        this.mGUI.window[0].SetActive(false);
        this.mGUI.window[5].SetActive(true);
        this.mGUI.window[11].SetActive(false);
        AdMob_Ads_Manager.HideBanner();
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag != "Player")
        {
            return;
        }
        this.mGUI.window[0].SetActive(true);
        this.mGUI.window[5].SetActive(false);
        this.mGUI.window[11].SetActive(true);
        AdMob_Ads_Manager.ShowBanner();
    }
}
