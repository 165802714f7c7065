// Stand-in for the Android native plugin (billing, licence check, dialogs, AdMob): an unpaid
// store and a licence server that always refuses. A purchase comes back failed with its SKU; only
// a test's own call (AndroidInAppPurchaseManager.paid) makes it come back paid, still unsigned.
// Dialogs and messages are printed; the host answers the open dialog. Callbacks arrive at the next
// frame, as they would from the device.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Pattern
{
	public class Singleton<T> where T : class, new()
	{
		static T instance;
		public static T Instance => instance ??= new T();
	}
}

namespace SA.Android.GMS.Ads
{
	public enum GADBannerSize { BANNER, SMART_BANNER }

	public class GoogleMobileAdBanner
	{
		public bool IsVisible { get; private set; }
		public void Show() { IsVisible = true; Debug.Log("[ads] banner shown"); }
		public void Hide() { IsVisible = false; Debug.Log("[ads] banner hidden"); }
	}

	public class AndroidAdMobController : SA.Pattern.Singleton<AndroidAdMobController>
	{
		public int InterstitialsShown { get; private set; }
		public int BannersCreated { get; private set; }
		public void Init(string ad_unit_id) => Debug.Log("[ads] AdMob init");
		/// <summary>
		/// Empty body, so the unit ID is dropped, as Init also drops its ID; the real plugin uses
		/// these IDs for the ads it loads.
		/// </summary>
		public void SetInterstisialsUnitID(string ad_unit_id) { }
		public void LoadInterstitialAd() => Debug.Log("[ads] interstitial loaded");
		public void ShowInterstitialAd() { InterstitialsShown++; Debug.Log("[ads] interstitial shown"); }
		/// <summary>
		/// Anchor and size are ignored, while the real plugin places a banner of that size at that
		/// anchor on screen.
		/// </summary>
		public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) { BannersCreated++; return new GoogleMobileAdBanner(); }
	}
}

public enum AndroidDialogTheme { ThemeDeviceDefaultLight, ThemeDeviceDefaultDark }

public enum AndroidDialogResult { YES, NO, CLOSED }

public class AndroidDialog
{
	/// <summary>Not the plugin's: the dialog waiting for an answer, for the host.</summary>
	public static AndroidDialog open;
	public Action<AndroidDialogResult> ActionComplete = delegate { };

	public static AndroidDialog Create(string title, string message, AndroidDialogTheme theme) => Create(title, message, "Ok", "Cancel", theme);

	public static AndroidDialog Create(string title, string message, string yes, string no, AndroidDialogTheme theme)
	{
		Debug.Log("[dialog] " + title + ": " + message + " [" + yes + "/" + no + "]");
		return open = new AndroidDialog();
	}

	/// <summary>Not the plugin's: the player's answer.</summary>
	public static void Answer(AndroidDialogResult result)
	{
		AndroidDialog d = open;
		open = null;
		d?.ActionComplete(result);
	}
}

public class AndroidMessage
{
	public static AndroidMessage Create(string title, string message) => Create(title, message, AndroidDialogTheme.ThemeDeviceDefaultLight);

	public static AndroidMessage Create(string title, string message, AndroidDialogTheme theme)
	{
		Debug.Log("[message] " + title + ": " + message);
		return new AndroidMessage();
	}
}

public class AndroidNativeSettings : SA.Pattern.Singleton<AndroidNativeSettings>
{
	public string base64EncodedPublicKey = "";
}

public class AN_LicenseRequestResult
{
	public bool IsSuccess => false;
	public string Message => "NOT_LICENSED";
}

public class AN_LicenseManager
{
	public static event Action<AN_LicenseRequestResult> OnLicenseRequestResult = delegate { };

	internal static void Reset() => OnLicenseRequestResult = delegate { };

	public void StartLicenseRequest(string base64PublicKey)
	{
		Debug.Log("[licence] request sent");
		Engine.Later(() => OnLicenseRequestResult(new AN_LicenseRequestResult()));
	}
}

public class BillingResult
{
	public bool IsSuccess { get; internal set; }
	public int Response { get; internal set; }
	public string Message { get; internal set; }
	public GooglePurchaseTemplate Purchase { get; internal set; }
}

public class GoogleProductTemplate
{
	public string SKU { get; internal set; }
	public string LocalizedPrice { get; internal set; }
}

public class GooglePurchaseTemplate
{
	public string SKU { get; internal set; }
	public string OriginalJson { get; internal set; }
	public string Signature { get; internal set; }
}

public class AndroidInventory
{
	internal readonly Dictionary<string, GoogleProductTemplate> products = new Dictionary<string, GoogleProductTemplate>();
	internal readonly HashSet<string> owned = new HashSet<string>();
	public bool IsProductPurchased(string SKU) => owned.Contains(SKU);
	public GoogleProductTemplate GetProductDetails(string SKU) => products.TryGetValue(SKU, out GoogleProductTemplate p) ? p : null;
}

public class AndroidInAppPurchaseManager
{
	public static AndroidInAppPurchaseManager Client { get; } = new AndroidInAppPurchaseManager();
	public static event Action<BillingResult> ActionBillingSetupFinished = delegate { };
	public static event Action<BillingResult> ActionRetrieveProducsFinished = delegate { };
	public static event Action<BillingResult> ActionProductPurchased = delegate { };
	public static event Action<BillingResult> ActionProductConsumed = delegate { };

	/// <summary>Not the plugin's: only a test sets it, to have purchases come back paid (unsigned).</summary>
	public static bool paid;

	readonly List<string> skus = new List<string>();
	public AndroidInventory Inventory { get; private set; } = new AndroidInventory();

	public void AddProduct(string SKU) { if (!skus.Contains(SKU)) skus.Add(SKU); }

	/// <summary>
	/// Setup always reports success here, while the real plugin passes on the device's billing
	/// service result, which can fail.
	/// </summary>
	public void Connect() => Engine.Later(() => ActionBillingSetupFinished(new BillingResult { IsSuccess = true, Response = 0, Message = "Setup successful." }));

	public void RetrieveProducDetails()
	{
		Engine.Later(() =>
		{
			// Every SKU added so far gets the same fixed price, while the real plugin fills in
			// each product's details from the store.
			foreach (string sku in skus) Inventory.products[sku] = new GoogleProductTemplate { SKU = sku, LocalizedPrice = "0.99 USD" };
			ActionRetrieveProducsFinished(new BillingResult { IsSuccess = true, Response = 0, Message = "Inventory refresh succeeded." });
		});
	}

	public void Purchase(string SKU)
	{
		Debug.Log("[billing] purchase " + SKU);
		GooglePurchaseTemplate purchase = Unsigned(SKU);
		bool ok = paid;
		if (ok) Inventory.owned.Add(SKU);
		Engine.Later(() => ActionProductPurchased(new BillingResult { IsSuccess = ok, Response = ok ? 0 : 7, Message = ok ? "Success" : "Unpaid", Purchase = purchase }));
	}

	// The store's record of a purchase; this store signs nothing.
	static GooglePurchaseTemplate Unsigned(string SKU) => new GooglePurchaseTemplate { SKU = SKU, OriginalJson = "{\"productId\":\"" + SKU + "\"}", Signature = "" };

	public void Consume(string SKU)
	{
		bool ok = Inventory.owned.Remove(SKU);
		GooglePurchaseTemplate purchase = Unsigned(SKU);
		Engine.Later(() => ActionProductConsumed(new BillingResult { IsSuccess = ok, Response = ok ? 0 : 8, Message = ok ? "Consumed" : "Item not owned", Purchase = purchase }));
	}

	/// <summary>Not the plugin's: a fresh store for the next test.</summary>
	public static void Reset()
	{
		paid = false;
		Client.Inventory = new AndroidInventory();
		ActionBillingSetupFinished = ActionRetrieveProducsFinished = ActionProductPurchased = ActionProductConsumed = delegate { };
		AN_LicenseManager.Reset();
	}
}
