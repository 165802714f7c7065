/*
 * Opens the barber shop while the player stands in this trigger: windows 0 and 11 are hidden,
 * window 36 is shown and the banner ad is hidden. Leaving reverses all four changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniTownBarberShopTrigger : MonoBehaviour
{
    public MiniTownGUI mGUI;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            mGUI.window[0].SetActive(false);
            mGUI.window[36].SetActive(true);
            mGUI.window[11].SetActive(false);
            AdMob_Ads_Manager.HideBanner();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            mGUI.window[0].SetActive(true);
            mGUI.window[36].SetActive(false);
            mGUI.window[11].SetActive(true);
            AdMob_Ads_Manager.ShowBanner();
        }
    }
}
