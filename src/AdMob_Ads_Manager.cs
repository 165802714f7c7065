/*
 * Keeps banner and interstitial ads behind a disabled flag persisted through ObscuredPrefs, and
 * every public method except HideBanner checks that flag before touching the AdMob controller.
 * Start reads the flag, initialises the controller, preloads an interstitial, then hooks
 * LevelLoaded to every scene load. The static countdown spaces interstitials out. Showing one sets
 * it to 8, and each load of build index 2 or higher lowers it by one. At 1 a fresh interstitial is
 * loaded, and only at 0 may the next one show. Static members let other scripts call these methods
 * without holding a reference.
 */
using UnityEngine;
using SA.Android.GMS.Ads;
using UnityEngine.SceneManagement;

public class AdMob_Ads_Manager : MonoBehaviour
{
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool isAdsDisabled;
	private const string bannerAdUnitID = "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_UNIT_ID";
    private const string interstitialAdUnitID = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_UNIT_ID";
    private static GoogleMobileAdBanner adBanner;
    /// <summary>
    /// Scene loads left before another interstitial may show; 0 means one may show on the next
    /// request.
    /// </summary>
    private static int interstitialAdCountdown;

    void Start ()
    {
        isAdsDisabled = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("IsAdsDisabledBool");
        // The object survives scene changes, so the sceneLoaded subscription below stays live for
        // the whole session.
        DontDestroyOnLoad(gameObject);

        if (!isAdsDisabled)
        {
            AndroidAdMobController.Instance.Init(bannerAdUnitID);
            AndroidAdMobController.Instance.SetInterstisialsUnitID(interstitialAdUnitID);
            AndroidAdMobController.Instance.LoadInterstitialAd();
            interstitialAdCountdown = 0;
        }
        else
        {
            Debug.Log("Ads disabled");
        }

        SceneManager.sceneLoaded += LevelLoaded;
	}

    // *** BANNER AND INTERSTITIAL MANAGEMENT *** //

    void LevelLoaded(Scene level, LoadSceneMode mode)
    {
        // Scenes 2 to 4 get the banner, which is created on first entry. Scenes 5 and up only
        // advance the countdown, and scenes 0 and 1 leave everything untouched.
        if (level.buildIndex == 2 || level.buildIndex == 3 || level.buildIndex == 4)
        {
            if (adBanner == null)
            {
                CreateBanner();
            }

            ShowBanner();

            if (interstitialAdCountdown > 0)
            {
                interstitialAdCountdown = interstitialAdCountdown - 1;
            }

            // Example: a show sets 8, the seventh counted load leaves 1 and preloads the ad here,
            // and the eighth leaves 0 so ShowInterstitialAd may fire again.
            if (interstitialAdCountdown == 1)
            {
                LoadInterstitialAd();
            }
        }
        else if (level.buildIndex >= 5)
        {
            if (interstitialAdCountdown > 0)
            {
                interstitialAdCountdown = interstitialAdCountdown - 1;
            }

            if (interstitialAdCountdown == 1)
            {
                LoadInterstitialAd();
            }
        }
    }

    public static void LoadInterstitialAd()
    {
        if (!isAdsDisabled)
        {
            AndroidAdMobController.Instance.LoadInterstitialAd();
        }
        else
        {
            Debug.Log("Ads disabled");
        }
    }

    public static void ShowInterstitialAd()
    {
        if (!isAdsDisabled)
        {
            // A request while the countdown is above 0 does nothing, so callers can ask for an
            // interstitial at any point without tracking the spacing themselves.
            if (interstitialAdCountdown <= 0)
            {
                AndroidAdMobController.Instance.ShowInterstitialAd();
                interstitialAdCountdown = 8;
            }
        }
        else
        {
            Debug.Log("Ads disabled");
        }
    }

    public static void CreateBanner()
    {
        if (!isAdsDisabled)
        {
            if (adBanner == null)
            {
                adBanner = AndroidAdMobController.Instance.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.BANNER);
            }
        }
        else
        {
            Debug.Log("Ads disabled");
        }
    }

    public static void ShowBanner()
    {
        if (!isAdsDisabled)
        {
            if (adBanner != null)
            {
                adBanner.Show();
            }
        }
        else
        {
            Debug.Log("Ads disabled");
        }
    }

    public static void HideBanner()
    {
        if (adBanner != null)
        {
            adBanner.Hide();
        }
    }

    // *** REWARDED VIDEO LOADING AND SHOWING *** //

    void LoadRewardedVideoAd()
    {
    }
	
	public static void ShowRewardedVideoAd()
    {
	}

    void HandleOnRewardedVideoAdClosed()
    {
    }

    void HandleOnRewardedVideoLoaded()
    {
    }
	
    void HandleOnRewarded(string AdString, int AdInt)
     {
        Debug.Log("String: " + AdString);
    }

    void OnRewardedVideoAdFailedToLoad(int error)
    {
    }

    void OnRewardedVideoAdLeftApplication()
    {
    }
    
    void OnRewardedVideoAdOpened()
    {
	}

	void OnRewardedVideoAdStarted()
    {
    }
}
