/*
 * Runs the pet clothing shop, which has seven sections. Each section has its own bought flags,
 * prices, level requirements and last chosen item. Start loads the bought flags from
 * ObscuredPrefs. Button_Fashion_Section sets shopSection, and the private helpers use it to pick
 * which arrays and selection to return. Button_Fashion_Item tries an item on the preview pet, then
 * Buy and Equip act on that same selection. Section changes, item changes and successful purchases
 * refresh the price, level and buttons through ShowItem, so a section should be opened before the
 * other buttons are used.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class MiniTownFashionShopManager : MonoBehaviour
{
    public GameObject playerPet;

    public MiniTownGUI mGUI;

    public MiniTownManager mManager;

    /// <summary>
    /// Preview copy of the pet. Button_Fashion_Section moves it to petDummyPos, and try-ons change
    /// only it, while equipped gear is reloaded on playerPet.
    /// </summary>
    public GameObject petDummy;

    private GameObject curHat;

    private GameObject curGlasses;

    private GameObject curWings;

    private GameObject curTrail;

    private GameObject curCollar;

    public Transform petDummyPos;

    private Transform petDummyHead;

    /// <summary>
    /// Holds 1 for each bought item number, and each index matches the price and level arrays of
    /// the same section. Start never loads slot 0 from prefs, so slot 0 keeps its inspector value.
    /// </summary>
    public ObscuredInt[] boughtHat;

    public ObscuredInt[] boughtGlasses;

    public ObscuredInt[] boughtWings;

    public ObscuredInt[] boughtTrail;

    public ObscuredInt[] boughtCloth;

    public ObscuredInt[] boughtCollar;

    public ObscuredInt[] boughtSocks;

    /// <summary>
    /// Start uses each price array's length as its section's item count, so each bought array must
    /// be at least as long as its price array, or the load throws.
    /// </summary>
    public ObscuredInt[] hatPrice;

    public ObscuredInt[] glassesPrice;

    public ObscuredInt[] wingsPrice;

    public ObscuredInt[] trailPrice;

    public ObscuredInt[] clothPrice;

    public ObscuredInt[] collarPrice;

    public ObscuredInt[] socksPrice;

    /// <summary>
    /// Holds the pet level needed for each item, which Buy compares with the saved level of the pet
    /// being played.
    /// </summary>
    public ObscuredInt[] hatLevelReq;

    public ObscuredInt[] glassesLevelReq;

    public ObscuredInt[] wingsLevelReq;

    public ObscuredInt[] trailLevelReq;

    public ObscuredInt[] clothLevelReq;

    public ObscuredInt[] collarLevelReq;

    public ObscuredInt[] socksLevelReq;

    /// <summary>
    /// Holds the last item chosen in each section. These values survive section switches, so
    /// reopening a section shows the earlier choice's price again, while the dummy reloads its
    /// saved gear.
    /// </summary>
    public int curHatNum;

    public int curGlassesNum;

    public int curWingsNum;

    public int curTrailNum;

    public int curClothNum;

    public int curCollarNum;

    public int curSocksNum;

    /// <summary>
    /// Holds 0 to 6 as in sectionItem. Any other value makes CurItemNum and the Section helpers
    /// throw IndexOutOfRangeException.
    /// </summary>
    public int shopSection;

    /// <summary>
    /// Sections 0 to 6 in the order of the fields above; the names build the save keys
    /// ("BoughtHat_3", "HatToUse_PetSlot_0") and the PetInitDummy.Change methods. FashionShopUIObjects
    /// 0 to 6 are the sections' item panels, 7 the buy button and 8 the equip button; label 4 shows the
    /// price, 6 the required level and 8 the refusal.
    /// </summary>
    private static readonly string[] sectionItem = { "Hat", "Glasses", "Wings", "Trail", "Cloth", "Collar", "Socks" };

    private void Start()
    {
        int i = 1;
        while (i < this.hatPrice.Length)
        {
            // With four hat prices, this reads keys BoughtHat_1 to BoughtHat_3. A key that was
            // never saved reads as 0, meaning not bought.
            this.boughtHat[i] = ObscuredPrefs.GetInt("BoughtHat_" + i);
            i++;
        }
        int j = 1;
        while (j < this.glassesPrice.Length)
        {
            this.boughtGlasses[j] = ObscuredPrefs.GetInt("BoughtGlasses_" + j);
            j++;
        }
        int k = 1;
        while (k < this.wingsPrice.Length)
        {
            this.boughtWings[k] = ObscuredPrefs.GetInt("BoughtWings_" + k);
            k++;
        }
        int l = 1;
        while (l < this.trailPrice.Length)
        {
            this.boughtTrail[l] = ObscuredPrefs.GetInt("BoughtTrail_" + l);
            l++;
        }
        int m = 1;
        while (m < this.clothPrice.Length)
        {
            this.boughtCloth[m] = ObscuredPrefs.GetInt("BoughtCloth_" + m);
            m++;
        }
        int n = 1;
        while (n < this.collarPrice.Length)
        {
            this.boughtCollar[n] = ObscuredPrefs.GetInt("BoughtCollar_" + n);
            n++;
        }
        int i3 = 1;
        while (i3 < this.socksPrice.Length)
        {
            this.boughtSocks[i3] = ObscuredPrefs.GetInt("BoughtSocks_" + i3);
            i3++;
        }
    }

    /// <summary>
    /// Opens a section and sets the preview pet on its stand with the player's fur.
    /// </summary>
    public void Button_Fashion_Section(int section)
    {
        this.shopSection = section;
        // Shows only the chosen panel of the seven. Panels 7 and 8 (buy and equip) are left to
        // ShowItem.
        for (int i = 0; i < sectionItem.Length; i++)
        {
            this.mGUI.FashionShopUIObjects[i].SetActive(i == section);
        }
        this.petDummy.transform.position = this.petDummyPos.position;
        this.petDummy.transform.rotation = this.petDummyPos.rotation;
        // Loads data before gear, the same order Button_Fashion_Equip uses, so the preview starts
        // from the player's saved look.
        this.petDummy.SendMessage("LoadPetData");
        this.petDummy.SendMessage("LoadPetGear");
        this.ShowItem();
    }

    /// <summary>
    /// Selects an item of the open section and tries it on the preview pet.
    /// </summary>
    public void Button_Fashion_Item(int item)
    {
        // Stores the number even when the item is not bought, so Buy and Equip act on whatever was
        // last tried on. A section outside 0 to 6 matches no case, and ShowItem then throws.
        PetInitDummy dummy = this.petDummy.GetComponent<PetInitDummy>();
        switch (this.shopSection)
        {
            case 0: this.curHatNum = item; dummy.ChangeHat(item); break;
            case 1: this.curGlassesNum = item; dummy.ChangeGlasses(item); break;
            case 2: this.curWingsNum = item; dummy.ChangeWings(item); break;
            case 3: this.curTrailNum = item; dummy.ChangeTrail(item); break;
            case 4: this.curClothNum = item; dummy.ChangeCloth(item); break;
            case 5: this.curCollarNum = item; dummy.ChangeCollar(item); break;
            case 6: this.curSocksNum = item; dummy.ChangeSocks(item); break;
        }
        this.ShowItem();
    }

    /// <summary>
    /// Buys the selected item, unless already bought: gems are checked before the pet's level; the
    /// purchase is saved under "Bought" + item + "_" + number, e.g. "BoughtHat_3".
    /// </summary>
    public void Button_Fashion_Buy()
    {
        int item = this.CurItemNum();
        ObscuredInt[] bought = this.SectionBought();
        // An already bought item returns without a message, and ShowItem has hidden its buy button
        // anyway.
        if (bought[item] == 1)
        {
            return;
        }
        int price = this.SectionPrice()[item];
        // The level is read from the saved key "Pet" + petToPlay + "Level", for example Pet2Level.
        int levelReq = this.SectionLevelReq()[item];
        if (PetData.petGems < price)
        {
            // Example: hat 3 costs 50 and the player has 40 gems. Label 8 shows uiText[32] and
            // nothing is deducted or saved. ShowItem isn't called, so the message stays until the
            // next selection clears it.
            this.mGUI.label[8].text = LanguageManager.uiText[32];
        }
        else if (ObscuredPrefs.GetInt("Pet" + PetData.petToPlay + "Level") < levelReq)
        {
            this.mGUI.label[8].text = LanguageManager.uiText[33];
        }
        else
        {
            // Example: 120 gems and a price of 50 leave 70, which is saved and then shown by
            // UpdateGemsAmount. The memory flag and the pref are both set, so the next Start
            // agrees with this session.
            PetData.petGems = PetData.petGems - price;
            PetData.SaveGems();
            bought[item] = 1;
            ObscuredPrefs.SetInt("Bought" + sectionItem[this.shopSection] + "_" + item, 1);
            this.mGUI.UpdateGemsAmount();
            // Hides the buy button and shows equip for the item just bought.
            this.ShowItem();
        }
    }

    /// <summary>
    /// Puts a bought item on the player's pet: saved for the pet's slot, then the pet reloads its
    /// look (the fur material changes with the clothes) and its gear.
    /// </summary>
    public void Button_Fashion_Equip()
    {
        int item = this.CurItemNum();
        // An unbought item is ignored, and no message is shown.
        if (this.SectionBought()[item] == 1)
        {
            // Equipping glasses 2 while petToPlay is 1 saves GlassesToUse_PetSlot_1 = 2, so each
            // pet slot keeps its own choice for each section.
            ObscuredPrefs.SetInt(sectionItem[this.shopSection] + "ToUse_PetSlot_" + PetData.petToPlay, item);
            this.playerPet.SendMessage("LoadPetData");
            this.playerPet.SendMessage("LoadPetGear");
            // This is sent after the save, so SetFlyButton runs with the new choice already
            // stored.
            this.mManager.SendMessage("SetFlyButton");
        }
    }

    /// <summary>
    /// Refreshes the shop's shared labels for the current selection. Clearing label 8 removes an
    /// earlier refusal, and the buy and equip buttons are never both shown.
    /// </summary>
    private void ShowItem()
    {
        int item = this.CurItemNum();
        bool isBought = this.SectionBought()[item] == 1;
        this.mGUI.label[4].text = this.SectionPrice()[item].ToString();
        this.mGUI.label[6].text = LanguageManager.uiText[1] + this.SectionLevelReq()[item];
        this.mGUI.label[8].text = string.Empty;
        this.mGUI.FashionShopUIObjects[7].SetActive(!isBought);
        this.mGUI.FashionShopUIObjects[8].SetActive(isBought);
    }

    private int CurItemNum()
    {
        // Rebuilt on each call because the ints are copied into it. The order must match
        // sectionItem.
        int[] nums = { this.curHatNum, this.curGlassesNum, this.curWingsNum, this.curTrailNum, this.curClothNum, this.curCollarNum, this.curSocksNum };
        return nums[this.shopSection];
    }

    private ObscuredInt[] SectionBought()
    {
        // Returns the field's own array, so Button_Fashion_Buy's write through it changes the
        // section's flags.
        ObscuredInt[][] arrays = { this.boughtHat, this.boughtGlasses, this.boughtWings, this.boughtTrail, this.boughtCloth, this.boughtCollar, this.boughtSocks };
        return arrays[this.shopSection];
    }

    private ObscuredInt[] SectionPrice()
    {
        ObscuredInt[][] arrays = { this.hatPrice, this.glassesPrice, this.wingsPrice, this.trailPrice, this.clothPrice, this.collarPrice, this.socksPrice };
        return arrays[this.shopSection];
    }

    private ObscuredInt[] SectionLevelReq()
    {
        ObscuredInt[][] arrays = { this.hatLevelReq, this.glassesLevelReq, this.wingsLevelReq, this.trailLevelReq, this.clothLevelReq, this.collarLevelReq, this.socksLevelReq };
        return arrays[this.shopSection];
    }
}
