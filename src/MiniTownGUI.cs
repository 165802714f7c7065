/*
 * Holds the town's UI references by index. Start fills their text once from LanguageManager
 * strings, store prices and the saved stats of the pet being played, all keyed by
 * PetData.petToPlay. Other components keep parts current through the Update methods; for example,
 * the fashion shop calls UpdateGemsAmount after a purchase. Trigger scripts toggle windows by
 * index: 0 and 11 for the town, 3 for the gems store and 5 for the fashion shop, while window 16
 * shows purchase results.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class MiniTownGUI : MonoBehaviour
{
    /// <summary>
    /// Other scripts share these indexes, so reordering the inspector array changes which window
    /// they toggle.
    /// </summary>
    public GameObject[] window;

    /// <summary>
    /// Labels that Start leaves unset are filled by other code, such as 3 in UpdateGemsAmount, 4, 6
    /// and 8 in the fashion shop, and 47 by the purchase result methods.
    /// </summary>
    public Text[] label;

    /// <summary>
    /// The fashion shop uses 0 to 6 as section panels, 7 as the buy button and 8 as the equip
    /// button.
    /// </summary>
    public GameObject[] FashionShopUIObjects;

    public GameObject[] VIPStoreUIObjects;

    public GameObject[] BarberShopUIObjects;

    public TextMesh[] textMesh;

    public Image loadingBar;

    public Image expBar;

    public InputField nameInputField;

    private void Start()
    {
        // The keys are per pet, for example Pet0Exp and Pet0NextExp for pet 0.
        float curPetExp = ObscuredPrefs.GetFloat("Pet" + PetData.petToPlay + "Exp");
        float nextPetExp = ObscuredPrefs.GetFloat("Pet" + PetData.petToPlay + "NextExp");
        // Label 0 shows the gem count here, but label 3 gets it only through UpdateGemsAmount.
        this.label[0].text = PetData.petGems.ToString();
        this.label[1].text = ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Name");
        // Labels 2 and 7 both show the level with different prefixes. UpdateExpBar refreshes 2 and
        // UpdateShopLevel refreshes 7.
        this.label[2].text = LanguageManager.uiText[0] + ObscuredPrefs.GetInt("Pet" + PetData.petToPlay + "Level");
        this.label[5].text = LanguageManager.uiText[46];
        this.label[7].text = LanguageManager.uiText[2] + ObscuredPrefs.GetInt("Pet" + PetData.petToPlay + "Level");
        // Multiplying by 100 and then 0.01 leaves cur/next, so 50 of 200 exp gives 0.25 before
        // MathFunc.Rounding to 3 places. Image clamps fillAmount to the range 0 to 1.
        this.expBar.fillAmount = MathFunc.Rounding(curPetExp * 100f / nextPetExp * 0.01f, 3);
        this.label[10].text = LanguageManager.uiText[48];
        this.label[11].text = LanguageManager.uiText[10];
        this.label[12].text = LanguageManager.uiText[11];
        this.label[13].text = LanguageManager.uiText[12];
        this.label[14].text = LanguageManager.uiText[13];
        this.label[15].text = LanguageManager.uiText[14];
        this.label[16].text = LanguageManager.uiText[15];
        this.label[17].text = LanguageManager.uiText[16];
        this.label[18].text = LanguageManager.uiText[17];
        this.label[19].text = LanguageManager.uiText[18];
        this.label[20].text = LanguageManager.uiText[19];
        this.label[21].text = LanguageManager.uiText[20];
        this.label[22].text = LanguageManager.uiText[16];
        this.label[23].text = LanguageManager.menuText[37];
        this.label[24].text = LanguageManager.uiText[21];
        this.label[25].text = LanguageManager.uiText[22];
        this.label[26].text = LanguageManager.uiText[23];
        this.label[27].text = LanguageManager.uiText[24];
        this.label[28].text = LanguageManager.uiText[25];
        this.label[29].text = LanguageManager.uiText[16];
        this.label[30].text = LanguageManager.uiText[26];
        this.label[31].text = LanguageManager.uiText[27];
        this.label[32].text = LanguageManager.uiText[28];
        this.label[33].text = LanguageManager.uiText[29];
        this.label[34].text = LanguageManager.uiText[30];
        this.label[35].text = LanguageManager.uiText[31];
        this.label[37].text = LanguageManager.uiText[16];
        // Pack prices 0 to 5 are copied once, and nothing in this class reads packPrices again.
        this.label[38].text = InAppBillingManager.packPrices[0];
        this.label[39].text = InAppBillingManager.packPrices[1];
        this.label[40].text = InAppBillingManager.packPrices[2];
        this.label[41].text = InAppBillingManager.packPrices[3];
        this.label[42].text = InAppBillingManager.packPrices[4];
        this.label[43].text = InAppBillingManager.packPrices[5];
        this.label[44].text = LanguageManager.uiText[3];
        this.label[45].text = LanguageManager.menuText[41];
        // The VIP level also appears in label 57, and UpdateVIP rewrites both labels with this
        // same text.
        this.label[46].text = LanguageManager.menuText[42] + PetData.petVIP;
        this.label[48].text = LanguageManager.uiText[49];
        this.label[50].text = LanguageManager.uiText[50];
        this.label[51].text = LanguageManager.uiText[51];
        this.label[52].text = LanguageManager.uiText[52];
        this.label[53].text = LanguageManager.uiText[53];
        this.label[54].text = LanguageManager.uiText[54];
        this.label[55].text = LanguageManager.uiText[16];
        this.label[57].text = LanguageManager.uiText[56] + PetData.petVIP;
        this.label[58].text = LanguageManager.menuText[37];
        this.label[59].text = LanguageManager.uiText[46];
        this.label[60].text = LanguageManager.uiText[58];
        this.label[61].text = LanguageManager.uiText[36];
        this.label[62].text = LanguageManager.uiText[37];
        this.label[63].text = LanguageManager.uiText[38];
        this.label[64].text = LanguageManager.uiText[39];
        this.label[65].text = LanguageManager.uiText[40];
        this.label[66].text = LanguageManager.uiText[41];
        this.label[67].text = LanguageManager.uiText[61];
        this.label[68].text = LanguageManager.uiText[63];
        this.label[69].text = LanguageManager.uiText[65];
        this.label[70].text = LanguageManager.uiText[66];
        this.label[71].text = LanguageManager.uiText[71];
        this.label[72].text = LanguageManager.uiText[72];
        this.label[73].text = LanguageManager.uiText[73];
        this.label[74].text = LanguageManager.uiText[74];
        this.label[75].text = LanguageManager.uiText[76];
        this.label[76].text = LanguageManager.uiText[77];
        this.label[77].text = LanguageManager.uiText[78];
        this.label[78].text = LanguageManager.uiText[79];
        this.label[79].text = LanguageManager.uiText[80];
        this.label[80].text = LanguageManager.uiText[81];
        this.label[81].text = LanguageManager.uiText[82];
        this.label[82].text = LanguageManager.menuText[56];
        this.label[83].text = LanguageManager.menuText[57];
        this.label[84].text = LanguageManager.menuText[58];
        this.label[85].text = LanguageManager.uiText[84];
        this.label[86].text = LanguageManager.uiText[85];
        this.label[87].text = LanguageManager.uiText[86];
        this.label[89].text = LanguageManager.menuText[37];
        this.label[92].text = LanguageManager.uiText[16];
        this.label[93].text = LanguageManager.uiText[88];
        // Sets the localized text of the scene's 3D TextMesh labels as well.
        this.textMesh[0].text = LanguageManager.uiText[23];
        this.textMesh[1].text = LanguageManager.uiText[11];
        this.textMesh[2].text = LanguageManager.uiText[50];
        this.textMesh[3].text = LanguageManager.uiText[24];
        this.textMesh[4].text = LanguageManager.uiText[59];
        this.textMesh[5].text = LanguageManager.uiText[60];
        this.textMesh[6].text = LanguageManager.uiText[12];
        this.textMesh[7].text = LanguageManager.uiText[70];
        this.textMesh[8].text = LanguageManager.uiText[83];
        Debug.Log("Cur Exp: " + curPetExp + "   Next Exp: " + nextPetExp);
    }

    public void Button_Camera_Zoom(int cZoom)
    {
        // RequireReceiver makes Unity log an error if nothing on the main camera handles
        // ZoomCamera. Camera.main is the first enabled camera tagged MainCamera.
        Camera.main.SendMessage("ZoomCamera", cZoom, SendMessageOptions.RequireReceiver);
    }

    /// <summary>
    /// Rereads the saved exp and level instead of taking parameters, so callers must save before
    /// calling.
    /// </summary>
    public void UpdateExpBar()
    {
        float curPetExp = ObscuredPrefs.GetFloat("Pet" + PetData.petToPlay + "Exp");
        float nextPetExp = ObscuredPrefs.GetFloat("Pet" + PetData.petToPlay + "NextExp");
        this.expBar.fillAmount = MathFunc.Rounding(curPetExp * 100f / nextPetExp * 0.01f, 3);
        this.label[2].text = LanguageManager.uiText[0] + ObscuredPrefs.GetInt("Pet" + PetData.petToPlay + "Level");
        Debug.Log("cur exp: " + curPetExp + "   next exp: " + nextPetExp);
    }

    /// <summary>
    /// Call after any change to PetData.petGems, as the fashion shop's purchase does, so both gem
    /// labels agree.
    /// </summary>
    public void UpdateGemsAmount()
    {
        this.label[0].text = PetData.petGems.ToString();
        this.label[3].text = PetData.petGems.ToString();
    }

    private void UpdateVIP()
    {
        this.label[46].text = LanguageManager.menuText[42] + PetData.petVIP;
        this.label[57].text = LanguageManager.uiText[56] + PetData.petVIP;
    }

    public void UpdateShopLevel()
    {
        this.label[7].text = LanguageManager.uiText[2] + ObscuredPrefs.GetInt("Pet" + PetData.petToPlay + "Level");
    }

    /// <summary>
    /// Label 47 gets two strings on separate lines. Both outcomes share window 16 and differ only
    /// in their text.
    /// </summary>
    private void ShowInAppPurchaseWindowSuccessfully()
    {
        this.label[47].text = LanguageManager.uiText[42] + "\n" + LanguageManager.uiText[44];
        this.window[16].SetActive(true);
    }

    private void ShowInAppPurchaseWindowUnsuccessfully()
    {
        this.label[47].text = LanguageManager.uiText[43];
        this.window[16].SetActive(true);
    }
}
