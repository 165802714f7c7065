using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Holds barber prices set in the inspector; curSkinNum is hidden from the inspector and set at
/// runtime.
/// </summary>
public class MiniTownBarberShopManager : MonoBehaviour
{
    public MiniTownGUI mGUI;

    /// <summary>
    /// The shops' preview pet, which shows a skin before it is bought.
    /// </summary>
    public GameObject petDummy;

    public ObscuredInt barberSection;

    public ObscuredInt changeNamePrice;

    /// <summary>
    /// One price per cat skin and one per dog skin, indexed by skin number.
    /// </summary>
    public ObscuredInt[] catSkinPrice;

    public ObscuredInt[] dogSkinPrice;

    [HideInInspector]
    public ObscuredInt curSkinNum;

    // Use this for initialization
    void Start ()
    {

    }

    // Update is called once per frame
    void Update ()
    {

    }

    /// <summary>
    /// Section 0 changes the name and 1 the skin; BarberShopUIObjects 0 and 1 are their panels.
    /// Label 88 shows the name price, 90 the skin price and 91 the result.
    /// </summary>
    public void Button_Barber_Section(int section)
    {
        barberSection = section;
        for (int i = 0; i < 2; i++)
        {
            mGUI.BarberShopUIObjects[i].SetActive(i == section);
        }
        mGUI.label[88].text = changeNamePrice.ToString();
        mGUI.label[90].text = SkinPrice().ToString();
        mGUI.label[91].text = string.Empty;
    }

    /// <summary>
    /// Takes the name typed in nameInputField; an empty or offensive name is refused as in the
    /// menu's pet creation.
    /// </summary>
    public void Button_Change_Name()
    {
        string newName = mGUI.nameInputField.text;
        if (newName == string.Empty || newName == " ")
        {
            mGUI.label[91].text = LanguageManager.menuText[39];
        }
        else if (BadWordsManager.IsNameBad(newName))
        {
            mGUI.label[91].text = LanguageManager.menuText[40];
        }
        else if (PetData.petGems < changeNamePrice)
        {
            mGUI.label[91].text = LanguageManager.uiText[32];
        }
        else
        {
            PetData.petGems = PetData.petGems - changeNamePrice;
            PetData.SaveGems();
            PetData.ChangePetName(newName);
            mGUI.nameInputField.text = string.Empty;
            mGUI.label[1].text = newName;
            mGUI.UpdateGemsAmount();
            mGUI.label[91].text = LanguageManager.uiText[87];
        }
    }

    /// <summary>
    /// Selects a skin and shows it on the preview pet.
    /// </summary>
    public void Button_Skin_Item(int skin)
    {
        curSkinNum = skin;
        petDummy.GetComponent<PetInitDummy>().ChangeSkin(skin);
        mGUI.label[90].text = SkinPrice().ToString();
    }

    public void Button_Change_Skin()
    {
        int price = SkinPrice();
        if (PetData.petGems < price)
        {
            mGUI.label[91].text = LanguageManager.uiText[32];
        }
        else
        {
            PetData.petGems = PetData.petGems - price;
            PetData.SaveGems();
            PetData.ChangePetSkin(curSkinNum);
            mGUI.UpdateGemsAmount();
            mGUI.label[91].text = LanguageManager.uiText[89];
        }
    }

    /// <summary>
    /// Cats and dogs have their own skin prices; the race is that of the pet in play.
    /// </summary>
    private int SkinPrice()
    {
        if (ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Race") == "Cat")
        {
            return catSkinPrice[curSkinNum];
        }
        return dogSkinPrice[curSkinNum];
    }
}
