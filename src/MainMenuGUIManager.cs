/*
 * Fills the main menu's labels and windows when the scene starts, pulling localized strings from
 * LanguageManager, pet save data from PetData and ObscuredPrefs, and prices from
 * InAppBillingManager. Labels and windows are addressed by fixed positions in the
 * inspector-assigned menuLabel and menuWindow arrays, so every index used here must exist and
 * point at the intended object. Start runs the whole setup once per scene load, and a coroutine
 * fills the price labels a second later. The other private methods each redo one piece of that
 * setup, refreshing a single label or toggling a purchase or starter pack window.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MainMenuGUIManager : MonoBehaviour 
{
    /// <summary>
    /// Set in the inspector; when true, Start never opens the starter pack offer.
    /// </summary>
    public bool isAmazonDevice;
    public GameObject[] buttons;
    public InputField nameInputField;
    public Image loadingBar;
    public Button[] menuButton;
    public Text[] menuLabel;
    public GameObject[] menuWindow;
    /// <summary>
    /// Read from saved prefs in Start and used only to decide whether the starter pack offer window
    /// opens.
    /// </summary>
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool isStarterPackBought;

    void Start() 
    {
        isStarterPackBought = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("IsStarterPackBoughtBool");

        // Setting the static flag keeps later menu loads from reopening window 19 for as long as
        // it stays true. The offer is also skipped once the pack is bought or when isAmazonDevice
        // is ticked.
        if (!isStarterPackBought && !InAppBillingManager.isStarterPackWasShown && !isAmazonDevice)
        {
            menuWindow[19].SetActive(true);
            InAppBillingManager.isStarterPackWasShown = true;
        }

        // Each assignment indexes both arrays directly. A menuLabel array or LanguageManager text
        // array that is too short throws IndexOutOfRangeException and stops the rest of Start,
        // including the price coroutine.
        menuLabel[18].text = LanguageManager.uiText[3];
        // Labels 20, 21, 81 and 82 are the captions for slots 1 to 4. The menuText[9] set here
        // stays as their text when a slot is not bought, because the slot blocks below only
        // overwrite captions of bought slots.
        menuLabel[20].text = LanguageManager.menuText[9];
        menuLabel[21].text = LanguageManager.menuText[9];
        menuLabel[22].text = LanguageManager.menuText[38];
        menuLabel[23].text = LanguageManager.menuText[10];
        menuLabel[76].text = LanguageManager.menuText[46];
        menuLabel[77].text = LanguageManager.menuText[47] + Application.version;
        menuLabel[81].text = LanguageManager.menuText[9];
        menuLabel[82].text = LanguageManager.menuText[9];
        menuLabel[83].text = LanguageManager.menuText[56];
        menuLabel[84].text = LanguageManager.menuText[57];
        menuLabel[85].text = LanguageManager.menuText[58];

        // Slot 0 needs no purchase check and label 19 has no default. A petSlot0 of 0 shows
        // menuText[0], 1 builds a caption from the saved race, name, level and age, and any other
        // value leaves the label as it is in the scene.
        if (PetData.petSlot0 == 0)
        {
            menuLabel[19].text = LanguageManager.menuText[0];
        }
        else if (PetData.petSlot0 == 1)
        {
            // Only the exact strings "Cat" and "Dog" are handled: Cat prefixes menuText[3], Dog
            // prefixes menuText[5], and the rest of the caption is identical. Any other saved race
            // leaves the label unchanged.
            if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("Pet0Race") == "Cat")
            {
                // Builds two lines, for example "Kitten Tom" then level and age text such as "...3
                // ...2", from the saved Pet0 keys.
                menuLabel[19].text = LanguageManager.menuText[3] + " " + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("Pet0Name") + "\n" + LanguageManager.menuText[7] + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Pet0Level") + " " + LanguageManager.menuText[8] + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Pet0Age");
            }
            else if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("Pet0Race") == "Dog")
            {
                menuLabel[19].text = LanguageManager.menuText[5] + " " + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("Pet0Name") + "\n" + LanguageManager.menuText[7] + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Pet0Level") + " " + LanguageManager.menuText[8] + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Pet0Age");
            }
        }

        // Slots 1 to 4 repeat the slot 0 logic with their own Pet1 to Pet4 keys, but only when the
        // matching slotNBought equals exactly 1.
        if (PetData.slot1Bought == 1)
        {
            if (PetData.petSlot1 == 0)
            {
                menuLabel[20].text = LanguageManager.menuText[0];
            }
            else if (PetData.petSlot1 == 1)
            {
                if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("Pet1Race") == "Cat")
                {
                    menuLabel[20].text = LanguageManager.menuText[3] + " " + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("Pet1Name") + "\n" + LanguageManager.menuText[7] + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Pet1Level") + " " + LanguageManager.menuText[8] + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Pet1Age");
                }
                else if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("Pet1Race") == "Dog")
                {
                    menuLabel[20].text = LanguageManager.menuText[5] + " " + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("Pet1Name") + "\n" + LanguageManager.menuText[7] + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Pet1Level") + " " + LanguageManager.menuText[8] + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Pet1Age");
                }
            }
        }

        if (PetData.slot2Bought == 1)
        {
            if (PetData.petSlot2 == 0)
            {
                menuLabel[21].text = LanguageManager.menuText[0];
            }
            else if (PetData.petSlot2 == 1)
            {
                if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("Pet2Race") == "Cat")
                {
                    menuLabel[21].text = LanguageManager.menuText[3] + " " + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("Pet2Name") + "\n" + LanguageManager.menuText[7] + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Pet2Level") + " " + LanguageManager.menuText[8] + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Pet2Age");
                }
                else if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("Pet2Race") == "Dog")
                {
                    menuLabel[21].text = LanguageManager.menuText[5] + " " + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("Pet2Name") + "\n" + LanguageManager.menuText[7] + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Pet2Level") + " " + LanguageManager.menuText[8] + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Pet2Age");
                }
            }
        }

        // Slots 3 and 4 write labels 81 and 82, not 22 and 23, which hold other menu text.
        if (PetData.slot3Bought == 1)
        {
            if (PetData.petSlot3 == 0)
            {
                menuLabel[81].text = LanguageManager.menuText[0];
            }
            else if (PetData.petSlot3 == 1)
            {
                if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("Pet3Race") == "Cat")
                {
                    menuLabel[81].text = LanguageManager.menuText[3] + " " + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("Pet3Name") + "\n" + LanguageManager.menuText[7] + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Pet3Level") + " " + LanguageManager.menuText[8] + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Pet3Age");
                }
                else if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("Pet3Race") == "Dog")
                {
                    menuLabel[81].text = LanguageManager.menuText[5] + " " + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("Pet3Name") + "\n" + LanguageManager.menuText[7] + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Pet3Level") + " " + LanguageManager.menuText[8] + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Pet3Age");
                }
            }
        }

        if (PetData.slot4Bought == 1)
        {
            if (PetData.petSlot4 == 0)
            {
                menuLabel[82].text = LanguageManager.menuText[0];
            }
            else if (PetData.petSlot4 == 1)
            {
                if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("Pet4Race") == "Cat")
                {
                    menuLabel[82].text = LanguageManager.menuText[3] + " " + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("Pet4Name") + "\n" + LanguageManager.menuText[7] + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Pet4Level") + " " + LanguageManager.menuText[8] + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Pet4Age");
                }
                else if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("Pet4Race") == "Dog")
                {
                    menuLabel[82].text = LanguageManager.menuText[5] + " " + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("Pet4Name") + "\n" + LanguageManager.menuText[7] + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Pet4Level") + " " + LanguageManager.menuText[8] + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Pet4Age");
                }
            }
        }

        // Window 17 opens only when firstPlay is 0 and is explicitly hidden otherwise, so its
        // active state in the scene doesn't matter.
        if (PetData.firstPlay == 0)
        {
            menuWindow[17].SetActive(true);
        }
        else
        {
            menuWindow[17].SetActive(false);
        }

        // Price labels 26 to 31 and 78 are skipped here and filled by ShowPrices. Label 67 is
        // filled only when a purchase result window opens.
        menuLabel[24].text = PetData.petGems.ToString();
        menuLabel[32].text = LanguageManager.menuText[11];
        menuLabel[33].text = LanguageManager.menuText[12];
        menuLabel[34].text = LanguageManager.menuText[13];
        menuLabel[35].text = LanguageManager.menuText[14];
        menuLabel[36].text = LanguageManager.menuText[15];
        menuLabel[37].text = LanguageManager.menuText[16];
        menuLabel[38].text = LanguageManager.menuText[17];
        menuLabel[39].text = LanguageManager.menuText[18];
        menuLabel[40].text = LanguageManager.menuText[19];
        menuLabel[41].text = LanguageManager.menuText[20];
        menuLabel[42].text = LanguageManager.menuText[21];
        menuLabel[43].text = LanguageManager.menuText[22];
        menuLabel[44].text = LanguageManager.menuText[3];
        menuLabel[45].text = LanguageManager.menuText[5];
        menuLabel[46].text = LanguageManager.menuText[23];
        menuLabel[47].text = LanguageManager.menuText[24];
        menuLabel[48].text = LanguageManager.menuText[23];
        menuLabel[49].text = LanguageManager.menuText[25];
        menuLabel[50].text = LanguageManager.menuText[23];
        menuLabel[51].text = LanguageManager.menuText[26];
        menuLabel[52].text = LanguageManager.menuText[27];
        menuLabel[53].text = LanguageManager.menuText[28];
        menuLabel[54].text = LanguageManager.menuText[29];
        menuLabel[55].text = LanguageManager.menuText[30];
        menuLabel[56].text = LanguageManager.menuText[31];
        menuLabel[57].text = LanguageManager.menuText[32];
        menuLabel[58].text = LanguageManager.menuText[33];
        menuLabel[59].text = LanguageManager.menuText[34];
        menuLabel[60].text = LanguageManager.menuText[35];
        menuLabel[61].text = LanguageManager.menuText[36];
        menuLabel[62].text = LanguageManager.menuText[37];
        menuLabel[64].text = LanguageManager.uiText[16];
        menuLabel[65].text = LanguageManager.menuText[41];
        menuLabel[66].text = LanguageManager.menuText[42] + PetData.petVIP;
        menuLabel[68].text = LanguageManager.menuText[43];
        menuLabel[70].text = LanguageManager.uiText[36];
        menuLabel[71].text = LanguageManager.uiText[37];
        menuLabel[72].text = LanguageManager.uiText[38];
        menuLabel[73].text = LanguageManager.uiText[39];
        menuLabel[74].text = LanguageManager.uiText[40];
        menuLabel[75].text = LanguageManager.uiText[41];
        menuLabel[79].text = LanguageManager.menuText[48];
        menuLabel[80].text = LanguageManager.menuText[49];
        // Started by name with waitTime 1f, so renaming ShowPrices breaks this only at runtime.
        StartCoroutine("ShowPrices", 1f);
    }

    /// <summary>
    /// Uses the same formatting as the gems line in Start; the two only stay consistent if they are
    /// edited together.
    /// </summary>
    private void UpdateGemsAmount()
    {
        menuLabel[24].text = PetData.petGems.ToString();
    }

    private void UpdateVIP()
    {
        // Mirrors how Start builds label 66, with the prefix text directly followed by the VIP
        // value.
        menuLabel[66].text = LanguageManager.menuText[42] + PetData.petVIP;
    }

    private void ShowInAppPurchaseWindowSuccessfully()
    {
        // Success and failure share window 16 and label 67. Success shows two lines, uiText[42]
        // above uiText[44].
        menuLabel[67].text = LanguageManager.uiText[42] + "\n" + LanguageManager.uiText[44];
        menuWindow[16].SetActive(true);
    }

    private void ShowInAppPurchaseWindowUnsuccessfully()
    {
        menuLabel[67].text = LanguageManager.uiText[43];
        menuWindow[16].SetActive(true);
    }

    private void CloseStarterPackWindow()
    {
        // Hides the same window 19 that Start may open, and leaves isStarterPackWasShown as it
        // was.
        menuWindow[19].SetActive(false);
    }

    private IEnumerator ShowPrices(float waitTime) 
    {
        // Runs once, so the prices are read one second after Start; values InAppBillingManager
        // sets afterwards are not shown until the menu scene loads again.
        yield return new WaitForSeconds(waitTime);
        // packPrices needs at least six entries, or this block throws before the starter pack
        // price is set.
        menuLabel[26].text = InAppBillingManager.packPrices[0];
        menuLabel[27].text = InAppBillingManager.packPrices[1];
        menuLabel[28].text = InAppBillingManager.packPrices[2];
        menuLabel[29].text = InAppBillingManager.packPrices[3];
        menuLabel[30].text = InAppBillingManager.packPrices[4];
        menuLabel[31].text = InAppBillingManager.packPrices[5];
        menuLabel[78].text = InAppBillingManager.starterPackPrice;
    }
}
