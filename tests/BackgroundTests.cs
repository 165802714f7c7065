// The persistent managers of the intro scene (jobs 2-10 and the billing and licence stand-ins).
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CodeStage.AntiCheat.ObscuredTypes;
using SA.Android.GMS.Ads;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class BackgroundTests
{
	/// <summary>Starts the game with the pet "Tom" in slot 0 and runs until the main menu is up.</summary>
	static void BootWithPet()
	{
		World.Reset();
		PetData.petToPlay = 0;
		PetData.SaveSlotData(0, "Cat", 0, 0, "Tom", 1, 0, 1, 0, 100);
		Engine.LoadNow(IntroScene.Name);
		World.Run(3f);
	}

	/// <summary>Game seconds (in half-second frames) until done, or a little past max.</summary>
	static float Seconds(Func<bool> done, float max)
	{
		float t = 0f;
		// done() is checked before each step, so 0 means it was already true. When it never comes
		// true, the loop stops at the first t above max: max 120 returns 120.5, which fails an
		// InRange bound of max.
		for (; !done() && t <= max; t += 0.5f) Engine.Step(0.5f);
		return t;
	}

	/// <summary>Lets the HTTP answers on their way arrive, then runs a frame to take them in.</summary>
	static void Answers()
	{
		WWW.Settle();
		World.Frames();
	}

	/// <summary>A version server on 127.0.0.1 answering the given number (null: nobody listens).</summary>
	sealed class VersionServer : IDisposable
	{
		readonly HttpListener http = new HttpListener();
		public int requests;

		public VersionServer(string version)
		{
			// Port 0 makes the system pick a free port, which is released again before
			// HttpListener binds it. WWW_HOST is set even when no version is given, so requests go
			// to a port where nobody listens.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Environment.SetEnvironmentVariable("WWW_HOST", "127.0.0.1:" + port);
			if (version == null) return;
			http.Prefixes.Add("http://127.0.0.1:" + port + "/");
			http.Start();
			// Every request gets the same body, whatever its path, and is counted in requests; the
			// count is bumped with Interlocked because this loop runs on a pool thread while the
			// test reads it.
			Task.Run(async () =>
			{
				byte[] body = Encoding.ASCII.GetBytes(version);
				while (http.IsListening)
				{
					HttpListenerContext c;
					// GetContextAsync throws once Dispose closes the listener, and that ends the
					// loop.
					try { c = await http.GetContextAsync(); } catch { return; }
					Interlocked.Increment(ref requests);
					c.Response.OutputStream.Write(body, 0, body.Length);
					c.Response.Close();
				}
			});
		}

		public void Dispose()
		{
			if (http.IsListening) http.Close();
			// With WWW_HOST cleared, the WWW stub sends later requests to the real host of their
			// URL again.
			Environment.SetEnvironmentVariable("WWW_HOST", null);
		}
	}

	[Fact]
	public void LanguageFollowsTheSystemAndFillsTheTablesASecondAfterStart()
	{
		CultureInfo before = CultureInfo.CurrentUICulture;
		try
		{
			// be-BY maps to Belarusian in Application.systemLanguage. The tables stay empty at 0.9
			// s and are filled by 1.1 s.
			CultureInfo.CurrentUICulture = new CultureInfo("be-BY");
			World.Reset();
			Engine.LoadNow(IntroScene.Name);
			World.Run(0.9f);
			Assert.Null(LanguageManager.menuText[0]);
			World.Run(0.2f);
			Assert.Equal("Завести нового питомца", LanguageManager.menuText[0]);
			// de has no case in systemLanguage, so it gives Unknown, and the test expects the
			// English table after a fresh boot.
			CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
			World.Boot();
			Assert.Equal("Acquire new pet", LanguageManager.menuText[0]);
		}
		finally { CultureInfo.CurrentUICulture = before; }
	}

	[Fact]
	public void ProfileIsReadASecondAfterStartWithTheDefaultSlotPrice()
	{
		World.Reset();
		ObscuredPrefs.SetInt("IsPetSlot0Busy", 1);
		ObscuredPrefs.SetInt("IsSlot1Bought", 1);
		ObscuredPrefs.SetInt("PetGems", 700);
		ObscuredPrefs.SetInt("PetVIP", 3);
		// petGems is cleared so that the 0.9 s check proves the saved 700 has not been read yet.
		PetData.petGems = 0;
		Engine.LoadNow(IntroScene.Name);
		World.Run(0.9f);
		Assert.Equal(0, (int)PetData.petGems);
		World.Run(0.2f);
		Assert.Equal((1, 1, 3000, 700, 3), ((int)PetData.petSlot0, (int)PetData.slot1Bought, (int)PetData.petSlotPrice, (int)PetData.petGems, (int)PetData.petVIP));
	}

	[Fact]
	public void AddExpCarriesTheRestOverSeveralLevels()
	{
		BootWithPet();
		PetData.AddExp(340);
		Assert.Equal((3, 10f, 529f), (ObscuredPrefs.GetInt("Pet0Level"), ObscuredPrefs.GetFloat("Pet0Exp"), ObscuredPrefs.GetFloat("Pet0NextExp")));
		// 10 + 528 = 538 passes the 529 needed by 9, so the pet goes up one level to 4 with 9
		// kept, and the next need becomes 1217.
		PetData.AddExp(528);
		Assert.Equal((4, 9f, 1217f), (ObscuredPrefs.GetInt("Pet0Level"), ObscuredPrefs.GetFloat("Pet0Exp"), ObscuredPrefs.GetFloat("Pet0NextExp")));
	}

	[Fact]
	public void PetAgesInPlayScenesOnlyAndTheTimerIsSaved()
	{
		BootWithPet();
		// A timer of 5 s runs out within the 6 s in town, so the age goes up to 2 and the timer
		// starts again at 10800.
		ObscuredPrefs.SetFloat("Pet0AgeTimer", 5f);
		Engine.LoadNow(TownScene.Name);
		World.Run(6f);
		Assert.Equal((2, 10800f), (ObscuredPrefs.GetInt("Pet0Age"), ObscuredPrefs.GetFloat("Pet0AgeTimer")));
		World.Run(4.5f);
		Assert.True(World.Logged("AutoSavedAgeTimer: 1079"));
		Engine.Pause(true);
		Assert.True(World.Logged("Age Timer Saved On Pause: 1079"));
		// Loading the menu saves the timer; the range allows for the seconds that passed in town
		// after the reset.
		Engine.LoadNow(MenuScene.Name);
		float saved = ObscuredPrefs.GetFloat("Pet0AgeTimer");
		Assert.InRange(saved, 10790f, 10799f);
		// In the menu the pet does not age and nothing is auto-saved, so after 20 s the saved
		// timer is unchanged and no AutoSaved line is logged.
		Engine.log.Clear();
		World.Run(20f);
		Assert.Equal(saved, ObscuredPrefs.GetFloat("Pet0AgeTimer"));
		Assert.False(World.Logged("AutoSaved"));
	}

	[Fact]
	public void MusicFollowsTheSceneAndGoesOnWhenTheTrackStays()
	{
		BootWithPet();
		var music = World.Find<MusicManager>();
		Assert.Same(music.soundTrack[0], music.audioSource.clip);
		Assert.True(music.audioSource.isPlaying);
		Engine.LoadNow(TownScene.Name);
		Assert.Same(music.soundTrack[1], music.audioSource.clip);
		music.audioSource.Stop(); // a restart would show as playing again
		// The online town uses the same track 1, so the clip is not set again and the source
		// stopped above stays stopped.
		Engine.LoadNow(OnlineScenes.NoPvp);
		Assert.Same(music.soundTrack[1], music.audioSource.clip);
		Assert.False(music.audioSource.isPlaying);
		// The minigame has a different track, so the clip changes and playback starts again.
		Engine.LoadNow("04_Minigame_0");
		Assert.Same(music.soundTrack[2], music.audioSource.clip);
		Assert.True(music.audioSource.isPlaying);
	}

	[Fact]
	public void NewerVersionOpensTheUpdateDialogAndYesOpensTheStore()
	{
		// The server answers 1056, one above the 1055 that the next test treats as the same
		// version.
		using var server = new VersionServer("1056");
		BootWithPet();
		Answers();
		Assert.True(World.Logged("[dialog] An update is available!"));
		AndroidDialog.Answer(AndroidDialogResult.YES);
		Assert.True(World.Logged("OpenURL: market://details?id=com.sampledeveloper.CutePocketCatAndPuppy3D"));
	}

	[Fact]
	public void SameVersionShowsNothingAndOnlyTheOnlineTownPolls()
	{
		using var server = new VersionServer("1055");
		BootWithPet();
		Answers();
		Engine.LoadNow(OnlineScenes.NoPvp);
		Answers();
		// One request comes from the intro and one from entering the online town.
		Assert.Equal(2, server.requests);
		// 600 game seconds in the online town bring exactly one more poll.
		Engine.Run(600f, 1f);
		Answers();
		Assert.Equal(3, server.requests);
		Engine.LoadNow(TownScene.Name);
		World.Run(3f);
		// 700 s in the offline town bring none, so the count stays at 3 and no dialog is ever
		// shown.
		Engine.Run(700f, 1f);
		Answers();
		Assert.Equal(3, server.requests);
		Assert.False(World.Logged("[dialog]"));
	}

	[Fact]
	public void NoVersionServerShowsTheConnectionError()
	{
		// WWW_HOST points at a port with no listener, so the request fails and the connection
		// error message is expected.
		using var server = new VersionServer(null);
		BootWithPet();
		Answers();
		Assert.True(World.Logged("[message] Connection error: Can't connect to the server"));
	}

	[Fact]
	public void BannerInTheTownsIsMadeOnceAndInterstitialsWaitEightSceneLoads()
	{
		BootWithPet();
		typeof(AdMob_Ads_Manager).GetField("adBanner", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null); // as in a new process
		AndroidAdMobController ads = AndroidAdMobController.Instance;
		int banners = ads.BannersCreated, shown = ads.InterstitialsShown;
		Assert.False(World.Logged("[ads] banner shown"));
		Engine.LoadNow(TownScene.Name);
		Engine.LoadNow(OnlineScenes.Pvp);
		// Both towns show the banner, but it is created only once.
		Assert.Equal(banners + 1, ads.BannersCreated);
		Assert.Equal(2, Engine.log.Count(l => l == "[ads] banner shown"));
		// Two calls just after the towns show nothing. After seven more loads one interstitial is
		// shown, and after the minigame load another is shown with no further wait.
		AdMob_Ads_Manager.ShowInterstitialAd();
		AdMob_Ads_Manager.ShowInterstitialAd();
		for (int i = 0; i < 7; i++) Engine.LoadNow(TownScene.Name);
		AdMob_Ads_Manager.ShowInterstitialAd();
		Assert.Equal(shown + 1, ads.InterstitialsShown);
		Engine.LoadNow("04_Minigame_0");
		AdMob_Ads_Manager.ShowInterstitialAd();
		Assert.Equal(shown + 2, ads.InterstitialsShown);
	}

	[Fact]
	public void NoAdsOnceBoughtOff()
	{
		World.Reset();
		// The flag is set before the intro loads so that the managers find it at start.
		ObscuredPrefs.SetBool("IsAdsDisabledBool", true);
		PetData.SaveSlotData(0, "Cat", 0, 0, "Tom", 1, 0, 1, 0, 100);
		Engine.LoadNow(IntroScene.Name);
		World.Run(3f);
		int shown = AndroidAdMobController.Instance.InterstitialsShown;
		AdMob_Ads_Manager.ShowInterstitialAd();
		Engine.LoadNow(TownScene.Name);
		Assert.Equal(shown, AndroidAdMobController.Instance.InterstitialsShown);
		Assert.False(World.Logged("[ads]"));
		Assert.True(World.Logged("Ads disabled"));
		// Back from the online town's pause menu brings no banner either.
		Engine.LoadNow(OnlineScenes.NoPvp);
		World.Run(1.5f);
		var ui = World.Find<MiniTownOnLine_UI>();
		ui.Button_Pause_Menu();
		ui.Button_Arrow_Back();
		Assert.False(ui.window[5].activeSelf);
	}

	[Fact]
	public void NamesAndChatAreFiltered()
	{
		World.Boot();
		Assert.True(BadWordsManager.IsNameBad("BitchCat")); // true: an offensive word was found
		Assert.False(BadWordsManager.IsNameBad("Fluffy"));
		Assert.True(BadWordsManager.IsSpecialCharacter("<b>Tom"));
		Assert.False(BadWordsManager.IsSpecialCharacter("Tom"));
		// The offending word is replaced by asterisks of the same length, 4 for a four-letter
		// word.
		Assert.Equal("what the ****", BadWordsManager.IsStringOk("what the shit"));
	}

	[Fact]
	public void EffectsFollowEffectsLevelAndTheGraphicsButton()
	{
		BootWithPet();
		Func<bool> on = () => Camera.main.GetComponent<Antialiasing>().enabled && Camera.main.GetComponent<BloomOptimized>().enabled;
		// Both effects start off at the default effects level; graphics level 2 turns both on, and
		// the next scene's camera keeps them on.
		Assert.False(Camera.main.GetComponent<Antialiasing>().enabled || Camera.main.GetComponent<BloomOptimized>().enabled);
		World.Find<MainMenu>().Button_Change_Graphics(2);
		Assert.True(on());
		Engine.LoadNow(TownScene.Name);
		World.Frames();
		Assert.True(on());
	}

	/// <summary>
	/// Rain counts only when the particle emission and the sound are both on.
	/// </summary>
	static bool Raining(WeatherManager w) => w.rain.emission.enabled && w.audioSource.isPlaying;

	[Fact]
	public void RainFollowsThePetInTownAndComesAndGoes()
	{
		BootWithPet();
		var weather = World.Find<WeatherManager>();
		Engine.LoadNow(TownScene.Name);
		World.Run(3f);
		// The weather object sits 18 units above the pet.
		Assert.True(GameObject.Find("Player_Tom").transform.position + Vector3.up * 18f == weather.transform.position);
		// The first rain comes between 177 and 600 game seconds in, and it lasts from 45 to 120 s.
		Assert.InRange(Seconds(() => Raining(weather), 600f), 177f, 600f);
		Assert.InRange(Seconds(() => !Raining(weather), 120f), 45f, 120f);
	}

	[Fact]
	public void RainStopsWhenThePetLeavesAndComesBackToTheTown()
	{
		BootWithPet();
		var weather = World.Find<WeatherManager>();
		Engine.LoadNow(TownScene.Name);
		World.Run(3f);
		Seconds(() => Raining(weather), 600f);
		Engine.LoadNow(OnlineScenes.NoPvp);
		// Leaving the town stops the rain within five frames.
		World.Frames(5);
		Assert.False(weather.rain.emission.enabled || weather.audioSource.isPlaying);
		World.Run(10f);
		Engine.LoadNow(TownScene.Name);
		World.Run(3f);
		// Back in town, the wait for rain starts again from the same 177 s minimum.
		Assert.InRange(Seconds(() => Raining(weather), 600f), 177f, 600f);
	}

	[Fact]
	public void OnlineRainStartsAndStopsForEveryone()
	{
		BootWithPet();
		var weather = World.Find<WeatherManager>();
		Engine.LoadNow(OnlineScenes.NoPvp);
		World.Run(3f);
		Assert.True(GameObject.Find("Player_Tom").transform.position + Vector3.up * 18f == weather.transform.position);
		var manager = World.Find<MiniTownOnLine_Manager>();
		// Rain comes within 3.5 s before timeForSun runs out and lasts timeForRain, give or take
		// one half-second step.
		Assert.InRange(Seconds(() => Raining(weather), 600f), manager.timeForSun - 3.5f, manager.timeForSun);
		Assert.InRange(Seconds(() => !Raining(weather), 600f), manager.timeForRain - 0.5f, manager.timeForRain + 0.5f);
		// The master client's call reaches this client as it reaches every other.
		manager.photonView.RPCFrom(PhotonNetwork.AddRemotePlayer("Rex"), "StartRainToAll");
		Assert.True(Raining(weather));
	}

	[Fact]
	public void RainKeepsLookingForAPetThatIsLate()
	{
		BootWithPet();
		var weather = World.Find<WeatherManager>();
		// With the network unreachable, the scene runs for five seconds with no Player_Tom, and
		// the rain RPC arrives before the pet exists.
		PhotonNetwork.unreachable = true;
		Engine.LoadNow(OnlineScenes.NoPvp);
		World.Run(5f);
		// The master client's rain may reach this client before its pet is in.
		World.Find<MiniTownOnLine_Manager>().photonView.RPCFrom(PhotonNetwork.AddRemotePlayer("Rex"), "StartRainToAll");
		Assert.True(Raining(weather));
		new GameObject("Player_Tom").transform.position = new Vector3(1f, 2f, 3f);
		World.Run(2.5f);
		// The Player_Tom made by hand at (1,2,3) is found within 2.5 s, and the weather moves 18
		// up to (1,20,3).
		Assert.True(new Vector3(1f, 20f, 3f) == weather.transform.position);
	}

	[Fact]
	public void BillingConnectsUnpaidAndEvenAPaidAnswerFailsTheSignatureCheck()
	{
		BootWithPet();
		Assert.Equal("0.99 USD", (string)InAppBillingManager.packPrices[5]);
		Assert.Equal("0.99 USD", (string)InAppBillingManager.starterPackPrice);
		Assert.True(World.Logged("[licence] request sent"));
		// The licence request was sent but is not granted, so the billing manager starts
		// unlicensed.
		Assert.False((bool)InAppBillingManager._isLicensed);
		int gems = PetData.petGems;
		InAppBillingManager.DoPurchase("play_market_gems_pack_0");
		World.Frames(2);
		Assert.True(World.Logged("[message] OffLine"));
		// Even a paid answer is expected to fail the signature check, so there are no gems and ads
		// stay on.
		AndroidInAppPurchaseManager.paid = true;
		Engine.log.Clear();
		InAppBillingManager.DoPurchase("play_market_gems_pack_0");
		World.Frames(2);
		Assert.True(World.Logged("Guard exception"));
		Assert.True(World.Logged("[message] OffLine"));
		Assert.Equal(gems, (int)PetData.petGems);
		Assert.False(ObscuredPrefs.GetBool("IsAdsDisabledBool"));
	}
}
