using System.Runtime.CompilerServices;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the pet's owned cosmetics per category, with matching price and level-requirement tables;
/// each bought array is filled from saved prefs when the scene starts.
/// </summary>
public class MiniTownFashionShopManager : MonoBehaviour
{
    public GameObject playerPet;

    public GameObject petDummy;

    private GameObject curHat;

    private GameObject curGlasses;

    private GameObject curWings;

    private GameObject curTrail;

    private GameObject curCollar;

    public Transform petDummyPos;

    private Transform petDummyHead;

    public ObscuredInt[] boughtHat;

    public ObscuredInt[] boughtGlasses;

    public ObscuredInt[] boughtWings;

    public ObscuredInt[] boughtTrail;

    public ObscuredInt[] boughtCloth;

    public ObscuredInt[] boughtCollar;

    public ObscuredInt[] boughtSocks;

    public ObscuredInt[] hatPrice;

    public ObscuredInt[] glassesPrice;

    public ObscuredInt[] wingsPrice;

    public ObscuredInt[] trailPrice;

    public ObscuredInt[] clothPrice;

    public ObscuredInt[] collarPrice;

    public ObscuredInt[] socksPrice;

    public ObscuredInt[] hatLevelReq;

    public ObscuredInt[] glassesLevelReq;

    public ObscuredInt[] wingsLevelReq;

    public ObscuredInt[] trailLevelReq;

    public ObscuredInt[] clothLevelReq;

    public ObscuredInt[] collarLevelReq;

    public ObscuredInt[] socksLevelReq;

    public int curHatNum;

    public int curGlassesNum;

    public int curWingsNum;

    public int curTrailNum;

    public int curClothNum;

    public int curCollarNum;

    public int curSocksNum;

    public int shopSection;

    private void Start()
    {
        // Index 0 is never loaded, so slot 0 keeps whatever the inspector set. Loop bounds come
        // from the price array, so each bought array must be at least as long as its price array
        // or the write throws.
        int i = 1;
        while (i < this.hatPrice.Length)
        {
            // Keys are "BoughtHat_" plus the index, e.g. "BoughtHat_3"; renaming a prefix orphans
            // saved purchases. A missing key yields the ObscuredPrefs default.
            this.boughtHat[i] = ObscuredPrefs.GetInt("BoughtHat_" + i);
            int i2 = i;
            i = i2 + 1;
        }
        int j = 1;
        while (j < this.glassesPrice.Length)
        {
            this.boughtGlasses[j] = ObscuredPrefs.GetInt("BoughtGlasses_" + j);
            int i2 = j;
            j = i2 + 1;
        }
        int k = 1;
        while (k < this.wingsPrice.Length)
        {
            this.boughtWings[k] = ObscuredPrefs.GetInt("BoughtWings_" + k);
            int i2 = k;
            k = i2 + 1;
        }
        // The same pattern repeats for every category; the loaded keys are BoughtGlasses_,
        // BoughtWings_, BoughtTrail_, BoughtCloth_, BoughtCollar_ and BoughtSocks_, each bounded
        // by its own price array.
        int l = 1;
        while (l < this.trailPrice.Length)
        {
            this.boughtTrail[l] = ObscuredPrefs.GetInt("BoughtTrail_" + l);
            int i2 = l;
            l = i2 + 1;
        }
        int m = 1;
        while (m < this.clothPrice.Length)
        {
            this.boughtCloth[m] = ObscuredPrefs.GetInt("BoughtCloth_" + m);
            int i2 = m;
            m = i2 + 1;
        }
        int n = 1;
        while (n < this.collarPrice.Length)
        {
            this.boughtCollar[n] = ObscuredPrefs.GetInt("BoughtCollar_" + n);
            int i2 = n;
            n = i2 + 1;
        }
        int i3 = 1;
        while (i3 < this.socksPrice.Length)
        {
            this.boughtSocks[i3] = ObscuredPrefs.GetInt("BoughtSocks_" + i3);
            int i2 = i3;
            i3 = i2 + 1;
        }
    }
}
