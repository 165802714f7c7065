/*
 * Runs Google Play billing for seven consumable SKUs and grants their rewards. Start registers the
 * SKUs, subscribes the static handlers and connects. A chain of one-shot callbacks follows:
 * OnBillingConnected requests product details, then OnRetriveProductsFinised marks the store
 * ready, consumes any still-owned items and caches localized prices. A purchase moves through
 * OnProductPurchased, which checks the signature and asks for a consume. OnProductConsumed checks
 * the signature again and only then grants gems, VIP points and ad removal. The grants notify the
 * GUI object held in the static mGUI, which LoadedLevel looks up by tag after certain scenes load.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;

/// <summary>
/// Most state is static, so the handlers can run without an instance, and values such as prices and
/// readiness can be read by other classes.
/// </summary>
public class InAppBillingManager : MonoBehaviour {

    /// <summary>
    /// Becomes true only when product details load successfully. Nothing shown sets it back to
    /// false.
    /// </summary>
    public static ObscuredBool _isInited;
    public static ObscuredBool _isLicensed ;
    /// <summary>
    /// Six localized price strings, where index i belongs to play_market_gems_pack_i. Each entry is
    /// null until OnRetiveProductsFinised fills it.
    /// </summary>
    public static ObscuredString[] packPrices;
    public static ObscuredString starterPackPrice;
    /// <summary>
    /// The target of every SendMessage in this class. It is null until a scene with build index 1
    /// or 2 loads, and calling SendMessage on it before then would throw.
    /// </summary>
    public static GameObject mGUI;
    public static bool isStarterPackWasShown;

    /// <summary>
    /// RSA public key in the XML format that RSACryptoServiceProvider.FromXmlString reads. Both
    /// signature checks use it.
    /// </summary>
    const string key = @"<RSAKeyValue><Modulus>YOUR_GOOGLE_PLAY_PUBLIC_KEY_MODULUS</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

    // Use this for initialization
    void Start () 
	{

        // Keeps this object alive across scene loads, so the billing subscriptions and the
        // sceneLoaded handler stay active for the whole session.
        DontDestroyOnLoad(this);

        //Packs prices
        packPrices = new ObscuredString[6];


        _isLicensed = false;




        // Registers the seven SKUs that the later detail query, inventory checks and consumes
        // refer to.
        AndroidInAppPurchaseManager.Client.AddProduct("play_market_gems_pack_0");
        AndroidInAppPurchaseManager.Client.AddProduct("play_market_gems_pack_1");
        AndroidInAppPurchaseManager.Client.AddProduct("play_market_gems_pack_2");
        AndroidInAppPurchaseManager.Client.AddProduct("play_market_gems_pack_3");
        AndroidInAppPurchaseManager.Client.AddProduct("play_market_gems_pack_4");
        AndroidInAppPurchaseManager.Client.AddProduct("play_market_gems_pack_5");
        AndroidInAppPurchaseManager.Client.AddProduct("play_market_starter_pack");


        // The handlers are attached before Connect, so the setup-finished callback has a listener
        // when it fires.
        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
        AndroidInAppPurchaseManager.Client.Connect();

        // Starts a license check using the key from the plugin settings. The result goes to
        // LicenseRequestResult.
        AN_LicenseManager.OnLicenseRequestResult += LicenseRequestResult;
        SA.Pattern.Singleton<AN_LicenseManager>.Instance.StartLicenseRequest(AndroidNativeSettings.Instance.base64EncodedPublicKey);


        //Action for scene change
        SceneManager.sceneLoaded += this.LoadedLevel;

    }



    /// <summary>
    /// First link of the startup chain. It detaches itself so it handles only one setup result. On
    /// success it moves on to product retrieval; on failure the chain stops and _isInited stays
    /// false.
    /// </summary>
    static void OnBillingConnected(BillingResult result)
    {
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
        
        if (result.IsSuccess)
        {
            //Store connection is Successful. Next we loading product and customer purchasing details
            AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
            // Adds the next link, OnRetriveProductsFinised, which handles the product-details
            // result.
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetriveProductsFinised;
        }


        // Logging runs only on an Android device, whether or not setup succeeded.
        if(Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("Connection Responce: " + result.Response.ToString() + " " + result.Message);
        }

    }

    /// <summary>
    /// Gem count for each SKU. OnProcessingConsumeProduct writes these same numbers inline, so a
    /// change to a pack's amount must be made in both places.
    /// </summary>
    static Dictionary<string, int> productGemAmounts = new Dictionary<string, int> {
			{
				"play_market_gems_pack_0",
				5000
			},
			{
				"play_market_gems_pack_1",
				13000
			},
			{
				"play_market_gems_pack_2",
				27000
			},
			{
				"play_market_gems_pack_3",
				56000
			},
			{
				"play_market_gems_pack_4",
				144000
			},
			{
				"play_market_gems_pack_5",
				300000
			},
			{
				"play_market_starter_pack",
				30000
			}
		};


    /// <summary>
    /// For the six packs each value is the gem count divided by 1000, so 5000 gives 5. The starter
    /// pack's 12 does not follow that rule.
    /// </summary>
    static Dictionary<string, int> productShortAmounts = new Dictionary<string, int> {
            {
                "play_market_gems_pack_0",
                5
            },
            {
                "play_market_gems_pack_1",
                13
            },
            {
                "play_market_gems_pack_2",
                27
            },
            {
                "play_market_gems_pack_3",
                56
            },
            {
                "play_market_gems_pack_4",
                144
            },
            {
                "play_market_gems_pack_5",
                300
            },
            {
                "play_market_starter_pack",
                12
            }
        };


    /// <summary>
    /// Second link of the chain, also one-shot. On success it marks billing ready, settles leftover
    /// purchases, then caches prices. On failure only the log runs.
    /// </summary>
    static void OnRetriveProductsFinised(BillingResult result)
    {
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetriveProductsFinised;


        if (result.IsSuccess)
        {
            // Set before the consumes and price reads below, so _isInited means details arrived,
            // not that prices are filled.
            _isInited = true;

            //We check if there was any not confirmed purchases.

            if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("play_market_gems_pack_0"))
            {
                // A product still in the inventory was bought but never consumed. Consuming it
                // fires ActionProductConsumed, and OnProductConsumed then grants the reward that
                // was not given before.
                AndroidInAppPurchaseManager.Client.Consume("play_market_gems_pack_0");
            }

            if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("play_market_gems_pack_1"))
            {
                AndroidInAppPurchaseManager.Client.Consume("play_market_gems_pack_1");
            }

            if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("play_market_gems_pack_2"))
            {
                AndroidInAppPurchaseManager.Client.Consume("play_market_gems_pack_2");
            }

            if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("play_market_gems_pack_3"))
            {
                AndroidInAppPurchaseManager.Client.Consume("play_market_gems_pack_3");
            }

            if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("play_market_gems_pack_4"))
            {
                AndroidInAppPurchaseManager.Client.Consume("play_market_gems_pack_4");
            }

            if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("play_market_gems_pack_5"))
            {
                AndroidInAppPurchaseManager.Client.Consume("play_market_gems_pack_5");
            }

            //Starter pack
            if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("play_market_starter_pack"))
            {
                // The starter pack is settled the same way, which also triggers its grant,
                // including the IsStarterPackBoughtBool flag.
                AndroidInAppPurchaseManager.Client.Consume("play_market_starter_pack");

                
            }



            //Loading prices from Dev.Console
            packPrices[0] = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails("play_market_gems_pack_0").LocalizedPrice.ToString();
            // Each index matches the SKU's number suffix: index 1 is play_market_gems_pack_1.
            packPrices[1] = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails("play_market_gems_pack_1").LocalizedPrice.ToString();
            packPrices[2] = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails("play_market_gems_pack_2").LocalizedPrice.ToString();
            packPrices[3] = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails("play_market_gems_pack_3").LocalizedPrice.ToString();
            packPrices[4] = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails("play_market_gems_pack_4").LocalizedPrice.ToString();
            packPrices[5] = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails("play_market_gems_pack_5").LocalizedPrice.ToString();


            //Loading Starter pack price from Dev.Console
            starterPackPrice = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails("play_market_starter_pack").LocalizedPrice.ToString();

        }


        // The response is logged whether or not retrieval succeeded.
        if(Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("Connection Responce: " + result.Response.ToString() + " " + result.Message);
        }
        
    }


    /// <summary>
    /// Handles the end of a purchase flow. The signature is checked before IsSuccess. With a valid
    /// signature, a successful result is passed on to be consumed and a failed one shows the
    /// failure window. With an invalid signature only a dialog is shown. No reward is granted here.
    /// </summary>
    static void OnProductPurchased(BillingResult result)
    {

        // Both locals hold the XML key constant; no Base64 decoding is done on it.
        var b64key = key;
        var base64EncodedPublicKey = b64key;
        var purchaseJsonStr = result.Purchase.OriginalJson;
        var base64Sign = result.Purchase.Signature;

        if (GooglePlayPurchaseGuard.Verify(purchaseJsonStr, base64Sign, base64EncodedPublicKey))
        {
            if (result.IsSuccess)
            {
                // This only asks for a consume. The reward comes later, from OnProductConsumed.
                OnProcessingPurchasedProduct(result.Purchase);
            }
            else
            {
                // Requires mGUI to be set, like every GUI notification in this class.
                mGUI.SendMessage("ShowInAppPurchaseWindowUnsuccessfully");
            }


            if(Application.platform == RuntimePlatform.Android)
            {
                Debug.Log("Purchased Responce: " + result.Response.ToString() + " " + result.Message);
            }
            
        }
        else
        {
            //We can not verify data as genuine.
            AndroidMessage.Create("OffLine", "Please check your internet connection and try again", AndroidDialogTheme.ThemeDeviceDefaultLight);
        }



    }


    /// <summary>
    /// Grants a reward only when the consume succeeded and the purchase signature checks out
    /// against the same key. The response is logged on Android in every case.
    /// </summary>
    static void OnProductConsumed(BillingResult result)
    {
        if (result.IsSuccess && IsSignedPurchase(result.Purchase))
        {
            OnProcessingConsumeProduct(result.Purchase);
        }

        if(Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("Consumed Responce: " + result.Response.ToString() + " " + result.Message);
        }
        
    }

    /// <summary>
    /// A null purchase returns false without calling Verify.
    /// </summary>
    private static bool IsSignedPurchase(GooglePurchaseTemplate purchase)
    {
        return purchase != null && GooglePlayPurchaseGuard.Verify(purchase.OriginalJson, purchase.Signature, key);
    }

    /// <summary>
    /// Maps a verified SKU to its consume request. Each case consumes exactly the SKU it matched,
    /// so every purchase ends in OnProductConsumed. An SKU outside the seven is ignored and stays
    /// owned until the inventory check at the next startup.
    /// </summary>
    static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase)
    {

        switch (purchase.SKU)
        {
            //5000 gems + No Ads + VIP +2
            case "play_market_gems_pack_0":
                {
                    AndroidInAppPurchaseManager.Client.Consume("play_market_gems_pack_0");              
                    break;
                }

            //13000 gems + No Ads + VIP +5
            case "play_market_gems_pack_1":
                {
                    //Consuming InApp
                    AndroidInAppPurchaseManager.Client.Consume("play_market_gems_pack_1");
                    break;
                }

            //27000 gems + No Ads + VIP +10
            case "play_market_gems_pack_2":
                {
                    //Consuming InApp
                    AndroidInAppPurchaseManager.Client.Consume("play_market_gems_pack_2");
                    break;
                }

            //56000 gems + No Ads + VIP +20
            case "play_market_gems_pack_3":
                {
                    //Consuming InApp
                    AndroidInAppPurchaseManager.Client.Consume("play_market_gems_pack_3");                    
                    break;
                }

            //144000 gems + No Ads + VIP +50
            case "play_market_gems_pack_4":
                {
                    //Consuming InApp
                    AndroidInAppPurchaseManager.Client.Consume("play_market_gems_pack_4");                   
                    break;
                }

            //300000 gems + No Ads + VIP +100
            case "play_market_gems_pack_5":
                {
                    //Consuming InApp
                    AndroidInAppPurchaseManager.Client.Consume("play_market_gems_pack_5");
                    break;
                }

            //Starter pack
            case "play_market_starter_pack":
                {
                    AndroidInAppPurchaseManager.Client.Consume("play_market_starter_pack");
                    break;
                }




        }

    }



    /// <summary>
    /// Applies the reward for a consumed SKU. Every case follows the same order: add gems and save,
    /// turn ads off and hide the banner, add VIP and save, store the ad flag, then refresh the GUI
    /// and show the success window. An SKU not listed here grants nothing.
    /// </summary>
    static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase)
    {
        switch (purchase.SKU)
        {
            case "play_market_gems_pack_0":
                {

                    // For example, a player holding 1200 gems has 6200 after pack_0, and VIP goes
                    // up by 2.
                    PetData.petGems += 5000;
                    PetData.SaveGems();

                    // Turns ads off for the running session. The flag stored in ObscuredPrefs
                    // below is the one that persists.
                    AdMob_Ads_Manager.isAdsDisabled = true;
                    AdMob_Ads_Manager.HideBanner();


                    PetData.petVIP += 2;
                    PetData.SaveVIP();

                    // Every pack sets this flag, so buying any single pack removes ads.
                    ObscuredPrefs.SetBool("IsAdsDisabledBool", true);

                    // The GUI refresh calls are made after the values are saved, so the display
                    // shows the stored totals.
                    mGUI.SendMessage("UpdateGemsAmount");

                    mGUI.SendMessage("UpdateVIP");

                    mGUI.SendMessage("ShowInAppPurchaseWindowSuccessfully");
                    break;
                }

            case "play_market_gems_pack_1":
                {

                    PetData.petGems += 13000;
                    PetData.SaveGems();

                    AdMob_Ads_Manager.isAdsDisabled = true;
                    AdMob_Ads_Manager.HideBanner();

                    PetData.petVIP += 5;
                    PetData.SaveVIP();

                    ObscuredPrefs.SetBool("IsAdsDisabledBool", true);

                    mGUI.SendMessage("UpdateGemsAmount");

                    mGUI.SendMessage("UpdateVIP");

                    mGUI.SendMessage("ShowInAppPurchaseWindowSuccessfully");
                    break;
                }

            case "play_market_gems_pack_2":
                {

                    PetData.petGems += 27000;
                    PetData.SaveGems();

                    AdMob_Ads_Manager.isAdsDisabled = true;
                    AdMob_Ads_Manager.HideBanner();

                    PetData.petVIP += 10;
                    PetData.SaveVIP();

                    ObscuredPrefs.SetBool("IsAdsDisabledBool", true);

                    mGUI.SendMessage("UpdateGemsAmount");

                    mGUI.SendMessage("UpdateVIP");

                    mGUI.SendMessage("ShowInAppPurchaseWindowSuccessfully");
                    break;
                }

            case "play_market_gems_pack_3":
                {

                    PetData.petGems += 56000;
                    PetData.SaveGems();

                    AdMob_Ads_Manager.isAdsDisabled = true;
                    AdMob_Ads_Manager.HideBanner();

                    PetData.petVIP += 20;
                    PetData.SaveVIP();

                    ObscuredPrefs.SetBool("IsAdsDisabledBool", true);

                    mGUI.SendMessage("UpdateGemsAmount");

                    mGUI.SendMessage("UpdateVIP");

                    mGUI.SendMessage("ShowInAppPurchaseWindowSuccessfully");
                    break;
                }

            case "play_market_gems_pack_4":
                {

                    PetData.petGems += 144000;
                    PetData.SaveGems();

                    AdMob_Ads_Manager.isAdsDisabled = true;
                    AdMob_Ads_Manager.HideBanner();

                    PetData.petVIP += 50;
                    PetData.SaveVIP();

                    ObscuredPrefs.SetBool("IsAdsDisabledBool", true);

                    mGUI.SendMessage("UpdateGemsAmount");

                    mGUI.SendMessage("UpdateVIP");

                    mGUI.SendMessage("ShowInAppPurchaseWindowSuccessfully");
                    break;
                }

            case "play_market_gems_pack_5":
                {

                    PetData.petGems += 300000;
                    PetData.SaveGems();

                    AdMob_Ads_Manager.isAdsDisabled = true;
                    AdMob_Ads_Manager.HideBanner();

                    PetData.petVIP += 100;
                    PetData.SaveVIP();

                    ObscuredPrefs.SetBool("IsAdsDisabledBool", true);

                    mGUI.SendMessage("UpdateGemsAmount");

                    mGUI.SendMessage("UpdateVIP");

                    mGUI.SendMessage("ShowInAppPurchaseWindowSuccessfully");
                    break;
                }

            //Starter pack
            case "play_market_starter_pack":
                {

                    // The starter pack grants 30000 gems and 12 VIP.
                    PetData.petGems += 30000;
                    PetData.SaveGems();

                    AdMob_Ads_Manager.isAdsDisabled = true;
                    AdMob_Ads_Manager.HideBanner();

                    PetData.petVIP += 12;
                    PetData.SaveVIP();

                    ObscuredPrefs.SetBool("IsAdsDisabledBool", true);
                    // Only the starter pack records this flag, which marks it as already bought.
                    ObscuredPrefs.SetBool("IsStarterPackBoughtBool", true);

                    mGUI.SendMessage("UpdateGemsAmount");

                    mGUI.SendMessage("UpdateVIP");

                    mGUI.SendMessage("ShowInAppPurchaseWindowSuccessfully");

                    // Only the starter pack also closes its own offer window after the success
                    // window is shown.
                    mGUI.SendMessage("CloseStarterPackWindow");
                    break;
                }

        }

    }



    /// <summary>
    /// Starts a purchase for the given SKU. The outcome arrives later through OnProductPurchased.
    /// Only the seven registered SKUs are handled by the switches that follow.
    /// </summary>
    public static void DoPurchase(String sku_purchase)
    {
        AndroidInAppPurchaseManager.Client.Purchase(sku_purchase);
    }


    /// <summary>
    /// Repeats the license request that Start makes, with the same key and the same result handler.
    /// </summary>
    public static void CheckLicense()
    {
        SA.Pattern.Singleton<AN_LicenseManager>.Instance.StartLicenseRequest(AndroidNativeSettings.Instance.base64EncodedPublicKey);
    }



    // License request result
    void LicenseRequestResult(AN_LicenseRequestResult result)
    {
    }



    /// <summary>
    /// Refreshes mGUI when the scene with build index 1 or 2 loads. Any other scene leaves the
    /// earlier reference in place.
    /// </summary>
    void LoadedLevel(Scene level, LoadSceneMode mode)
    {
        if (level.buildIndex == 1)
        {
            // FindGameObjectWithTag returns null when no active object has the tag, and mGUI is
            // then null.
            mGUI = GameObject.FindGameObjectWithTag("GuiManager");
        }

        if (level.buildIndex == 2)
        {
            mGUI = GameObject.FindGameObjectWithTag("GuiManager");
        }

    }

}
