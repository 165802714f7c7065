// Main menu (01_MainMenu): each job driven through the example host's button presses.
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class MainMenuTests
{
	/// <summary>
	/// These are looked up again on every use, so after a menu reload they point at the new scene's
	/// objects and not at destroyed ones.
	/// </summary>
	static MainMenuGUIManager Gui => World.Find<MainMenuGUIManager>();
	static GameObject[] Win => Gui.menuWindow;
	static PetInit Preview => World.Find<PetInit>();

	/// <summary>
	/// Actions run strictly in the given order, because each menu step acts on the window that the
	/// step before it opened.
	/// </summary>
	static void Act(params string[] actions) { foreach (string a in actions) Program.Act(a); }

	/// <summary>
	/// Walks the whole creation flow for slot 0 with gender 1 and fur colour 2. An empty or refused
	/// name leaves the flow on the name step instead of saving.
	/// </summary>
	static void CreatePet(string race, string name)
	{
		Act("MainMenu.Button_Create_Pet 0", "MainMenu.Button_Create_Gender 1", "MainMenu.Button_Create_Race " + race,
			"MainMenu.Button_Create_Race_Done", "MainMenu.Button_Create_Fur_Colour 2", "MainMenu.Button_Create_Fur_Colour_Done",
			"type MainMenuGUIManager.nameInputField " + name, "MainMenu.Button_Create_Done");
	}

	/// <summary>Boots, creates a cat in slot 0 and picks it (its preview loaded).</summary>
	static void BootWithPickedPet()
	{
		World.Boot();
		CreatePet("Cat", "Tom");
		// Pressing a slot that is already filled picks it rather than reopening creation.
		Act("MainMenu.Button_Create_Pet 0");
		// The extra frames let the preview spawn before callers read its name and head transform.
		World.Frames(8);
	}

	/// <summary>Starts the game anew from saved prefs, as a restarted program would (the run's
	/// starter-pack flag starts unset).</summary>
	static void StartWith(Action savedPrefs)
	{
		World.Reset();
		// Cleared so that the menu which loads next acts as on a new run and shows the starter
		// pack window (Win[19]) once.
		InAppBillingManager.isStarterPackWasShown = false;
		// Prefs are written after the reset and before the intro loads, so the menu reads them as
		// saved data when it starts.
		savedPrefs();
		Engine.LoadNow(IntroScene.Name);
		// Three seconds cover the roughly two-second intro and the menu's first frames.
		World.Run(3f);
	}

	[Fact]
	public void CreatingAPetInSlot0SavesItAndShowsItsSummary()
	{
		World.Boot();
		Act("MainMenu.Button_Create_Pet 0");
		// The creation window opens on its first step (Win[8]) and hides the main window.
		Assert.True(Win[1].activeSelf && Win[8].activeInHierarchy && !Win[0].activeSelf);
		Act("MainMenu.Button_Create_Gender 1", "MainMenu.Button_Create_Race Dog");
		// Picking a race swaps the preview model at once, before the race is confirmed.
		Assert.Equal("Dog_Prefab(Clone)", Preview.name);
		Act("MainMenu.Button_Create_Race_Done");
		Assert.True(Win[11].activeInHierarchy);
		Act("MainMenu.Button_Create_Fur_Colour 2", "MainMenu.Button_Create_Fur_Colour_Done");
		Assert.True(Win[12].activeInHierarchy);
		Act("type MainMenuGUIManager.nameInputField Rex", "MainMenu.Button_Create_Done");

		// The saved record is race, gender, fur, name, level and age. A new pet starts at level 1,
		// age 1.
		Assert.Equal(("Dog", 1, 2, "Rex", 1, 1), (ObscuredPrefs.GetString("Pet0Race"), ObscuredPrefs.GetInt("Pet0Gender"),
			ObscuredPrefs.GetInt("Pet0Fur"), ObscuredPrefs.GetString("Pet0Name"), ObscuredPrefs.GetInt("Pet0Level"), ObscuredPrefs.GetInt("Pet0Age")));
		Assert.Equal(1, ObscuredPrefs.GetInt("IsPetSlot0Busy"));
		Assert.Equal(1, (int)PetData.petSlot0);
		// A level 1 dog's summary reads "Puppy" before its name.
		Assert.Equal("Puppy Rex\nLevel: 1 Age: 1", Gui.menuLabel[19].text);
		// Unity's overloaded equality makes a destroyed preview compare equal to null.
		Assert.True(Win[0].activeSelf && !Win[1].activeSelf && Preview == null);
	}

	[Fact]
	public void EmptyOrOffensiveNameIsRefusedAndNothingIsSaved()
	{
		World.Boot();
		CreatePet("Cat", "");
		// Win[5] is the name warning, and menuLabel[63] holds its reason.
		Assert.True(Win[5].activeSelf);
		Assert.Equal("Pet's name can't be empty", Gui.menuLabel[63].text);
		// Closing the warning returns to the name step, where a second name is tried and refused
		// by the word filter.
		Act("MainMenu.Button_Create_NameWarning_Close", "type MainMenuGUIManager.nameInputField Big Sexy", "MainMenu.Button_Create_Done");
		Assert.True(Win[5].activeSelf);
		Assert.Equal("Pet's name can't contain offensive words", Gui.menuLabel[63].text);
		Assert.Equal(0, ObscuredPrefs.GetInt("IsPetSlot0Busy"));
		Assert.Equal(0, (int)PetData.petSlot0);
		// A refusal leaves the user on the name step (Win[12]) with the preview still alive.
		Assert.True(Win[12].activeInHierarchy && Preview != null);
	}

	[Fact]
	public void PickingAFilledSlotSpawnsThePreviewWithItsDataAndGear()
	{
		BootWithPickedPet();
		Assert.Equal("Player_Tom", Preview.name);
		Assert.NotNull(Preview.headTransform);
		// buttons[3] is the control that the erase test sees hidden once the slot is empty.
		Assert.True(Gui.buttons[3].activeSelf);
		// petToPlay holds the index of the slot that was picked.
		Assert.Equal(0, (int)PetData.petToPlay);
	}

	[Fact]
	public void DeletingAPetAsksAndErasesOnlyOnYes()
	{
		BootWithPickedPet();
		Act("MainMenu.Button_Erase_Slot_Ask");
		Assert.True(Win[6].activeSelf);
		Act("MainMenu.Button_Erase_Slot_No");
		Assert.False(Win[6].activeSelf);
		Assert.Equal(1, ObscuredPrefs.GetInt("IsPetSlot0Busy"));
		ObscuredPrefs.SetInt("IsPlayer_0 _Dead", 1); // it died in the battle town and left unrisen
		Act("MainMenu.Button_Erase_Slot_Ask", "MainMenu.Button_Erase_Slot_Yes");
		// Erasing resets the slot flags and sets the name to "NoName".
		Assert.Equal((0, 0, "NoName"), ((int)PetData.petSlot0, ObscuredPrefs.GetInt("IsPetSlot0Busy"), ObscuredPrefs.GetString("Pet0Name")));
		// The dead flag is cleared along with the slot, so a new pet in slot 0 does not start
		// dead.
		Assert.Equal(0, ObscuredPrefs.GetInt("IsPlayer_0 _Dead"));
		Assert.Equal("Acquire new pet", Gui.menuLabel[19].text);
		Assert.True(!Win[6].activeSelf && !Gui.buttons[3].activeSelf && Preview == null);
	}

	[Fact]
	public void BuyingSlot1TakesThePriceAndRaisesTheNext()
	{
		World.Boot();
		// 5000 gems is enough for the 3000 price shown in menuLabel[25].
		PetData.petGems = 5000;
		Act("MainMenu.Button_Create_Pet 1");
		Assert.True(Win[13].activeSelf);
		Assert.Equal("3000", Gui.menuLabel[25].text);
		Act("MainMenu.Button_Buy_New_Slot_Yes");
		// 5000 − 3000 leaves 2000 gems, and the price of the next slot rises to 5000.
		Assert.Equal((1, 2000, 5000), (ObscuredPrefs.GetInt("IsSlot1Bought"), ObscuredPrefs.GetInt("PetGems"), ObscuredPrefs.GetInt("PetSlotPrice")));
		Assert.Equal(("2000", "Acquire new pet"), (Gui.menuLabel[24].text, Gui.menuLabel[20].text));
		Act("MainMenu.Button_Create_Pet 1");
		// Once slot 1 is bought, pressing it opens creation instead of the purchase window.
		Assert.True(Win[1].activeSelf && !Win[13].activeSelf);
	}

	[Fact]
	public void TooFewGemsBuyNoSlot()
	{
		World.Boot();
		// 2999 is one gem short of the 3000 price.
		PetData.petGems = 2999;
		Act("MainMenu.Button_Create_Pet 1", "MainMenu.Button_Buy_New_Slot_Yes");
		// The purchase window closes even when the purchase is refused.
		Assert.False(Win[13].activeSelf);
		Assert.Equal((0, 2999, 3000), ((int)PetData.slot1Bought, (int)PetData.petGems, (int)PetData.petSlotPrice));
		// A refused purchase never writes the key at all.
		Assert.False(ObscuredPrefs.HasKey("IsSlot1Bought"));
		Assert.Equal("Buy slot", Gui.menuLabel[20].text);
	}

	[Fact]
	public void GraphicsPresetsAndSoundAreSetAndSaved()
	{
		World.Boot();
		Act("MainMenu.Button_Settings");
		Assert.True(Win[2].activeSelf && Gui.buttons[0].activeSelf);
		var bloom = Camera.main.GetComponent<BloomOptimized>();
		var aa = Camera.main.GetComponent<Antialiasing>();
		// preset, quality level, effects on, saved GraphicsLevel; out of range falls back to 0
		foreach (var (preset, quality, effects, saved) in new[] { (2, 1, true, 2), (1, 1, false, 1), (2, 1, true, 2), (9, 0, false, 0) })
		{
			Act("MainMenu.Button_Change_Graphics " + preset);
			Assert.Equal((quality, effects, effects, saved, effects ? 1 : 0),
				(QualitySettings.level, bloom.enabled, aa.enabled, ObscuredPrefs.GetInt("GraphicsLevel"), ObscuredPrefs.GetInt("EffectsLevel")));
		}
		Act("MainMenu.Button_Change_Sound 1");
		// Sound option 1 mutes the listener and saves the disabled flag as 1.
		Assert.Equal((0f, 1), (AudioListener.volume, ObscuredPrefs.GetInt("IsSoundDisabled")));
		Act("MainMenu.Button_Change_Sound 0");
		Assert.Equal((1f, 0), (AudioListener.volume, ObscuredPrefs.GetInt("IsSoundDisabled")));
	}

	[Fact]
	public void SavedSettingsAreAppliedAgainWhenTheMenuStarts()
	{
		StartWith(() => { ObscuredPrefs.SetInt("GraphicsLevel", 2); ObscuredPrefs.SetInt("IsSoundDisabled", 1); });
		// Both values are undone by hand after startup, so only a reload that reapplies the saved
		// prefs can restore them.
		QualitySettings.SetQualityLevel(0);
		AudioListener.volume = 1f;
		SceneManager.LoadSceneAsync(MenuScene.Name);
		World.Frames(3);
		Assert.Equal((1, 0f), (QualitySettings.level, AudioListener.volume));
		Assert.True(Camera.main.GetComponent<BloomOptimized>().enabled);
		// AudioListener.volume is global, so it is set back here to keep it from reaching other
		// tests.
		AudioListener.volume = 1f;
	}

	[Fact]
	public void FinishedVideosPayThreeTimesADayAndANewDayResets()
	{
		World.Boot();
		Assert.True(Gui.buttons[4].activeSelf);
		// Each finished video pays 100 gems and raises the day's count, up to three.
		for (int i = 1; i <= 3; i++)
		{
			Act("MainMenu.Button_Watch_Video_Ad");
			Assert.Equal((100 * i, i), ((int)PetData.petGems, ObscuredPrefs.GetInt("AdsWatchedToday")));
			Assert.True(Win[15].activeSelf);
			Assert.Equal("You watched the video ad successfully and get the reward:", Gui.menuLabel[69].text);
			Act("MainMenu.Button_Get_Reward");
			Assert.False(Win[15].activeSelf);
		}
		// After the third video the watch button is hidden.
		Assert.False(Gui.buttons[4].activeSelf);
		Assert.Equal("300", Gui.menuLabel[24].text);

		SceneManager.LoadSceneAsync(MenuScene.Name);
		World.Frames(3);
		// The count is kept in prefs, so reloading on the same day keeps the button hidden.
		Assert.False(Gui.buttons[4].activeSelf);
		// LastDay is stored as days since DateTime.MinValue. Writing yesterday's number makes the
		// next menu load see a new day and reset the count.
		ObscuredPrefs.SetInt("LastDay", (DateTime.Today.AddDays(-1) - DateTime.MinValue).Days);
		SceneManager.LoadSceneAsync(MenuScene.Name);
		World.Frames(3);
		Assert.True(Gui.buttons[4].activeSelf);
		Act("MainMenu.Button_Watch_Video_Ad");
		// 300 gems plus one more paid video makes 400.
		Assert.Equal(400, (int)PetData.petGems);
	}

	[Fact]
	public void SkippedOrFailedVideosPayNothing()
	{
		World.Boot();
		foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
		{
			// The next ad ends with this result instead of a finished one.
			Advertisement.result = result;
			Act("MainMenu.Button_Watch_Video_Ad");
			Assert.True(Win[15].activeSelf);
			// The reward window still opens, but with the unpaid wording and no payment.
			Assert.Equal("If you watch video ad, you would get the the reward:", Gui.menuLabel[69].text);
			Act("MainMenu.Button_Get_Reward");
		}
		Assert.Equal((0, 0), ((int)PetData.petGems, ObscuredPrefs.GetInt("AdsWatchedToday")));
		Assert.True(Gui.buttons[4].activeSelf);
	}

	[Fact]
	public void GemStoreChecksTheLicenceAndNoUnsignedPurchaseGrantsGems()
	{
		World.Boot();
		// Licence requests already logged during boot are counted first, so the later check sees
		// exactly one new request from opening the store.
		int licenceRequests = Engine.log.FindAll(l => l.Contains("[licence] request sent")).Count;
		Act("MainMenu.Button_InAppStoreOpen");
		Assert.True(Win[14].activeSelf);
		Assert.Equal(licenceRequests + 1, Engine.log.FindAll(l => l.Contains("[licence] request sent")).Count);
		Act("MainMenu.Button_InAppStore_Buy_Gems 0");
		World.Frames(2);
		Assert.True(World.Logged("[billing] purchase play_market_gems_pack_0"));
		// With no connection, gem pack 0 ends in the offline message and pays nothing.
		Assert.True(World.Logged("[message] OffLine: Please check your internet connection and try again"));
		// Even a purchase the store calls paid carries no valid signature, so the guard refuses it.
		AndroidInAppPurchaseManager.paid = true;
		Act("MainMenu.Button_InAppStore_Buy_Gems 6");
		World.Frames(3);
		Assert.Equal((0, 0), ((int)PetData.petGems, (int)PetData.petVIP));
		// Neither the starter pack nor the ad-removal flag gets set.
		Assert.False(ObscuredPrefs.GetBool("IsStarterPackBoughtBool") || ObscuredPrefs.GetBool("IsAdsDisabledBool"));
		// The window for a granted purchase (Win[16]) stays closed.
		Assert.False(Win[16].activeSelf);
	}

	[Fact]
	public void PlayingOfflineShowsAnAdAndLoadsTheTownWithTheBar()
	{
		BootWithPickedPet();
		Act("MainMenu.Button_Singleplayer");
		// Win[7] is the loading window. It replaces the main window and an interstitial ad is
		// shown first.
		Assert.True(Win[7].activeSelf && !Win[0].activeSelf);
		Assert.True(World.Logged("[ads] interstitial shown"));
		// The offline load shows the bar at 0.9, while the online load in another test shows it
		// full.
		Assert.Equal(0.9f, Gui.loadingBar.fillAmount);
		World.Frames(2);
		Assert.Equal("02_MiniTown", World.Scene);
	}

	[Fact]
	public void PlayingOfflineWithoutAPetCreatesOneAndWithoutAPickWarns()
	{
		World.Boot();
		Act("MainMenu.Button_Singleplayer");
		// With no pet at all, playing offline opens creation instead.
		Assert.True(Win[1].activeSelf);
		Act("MainMenu.Button_Back");
		CreatePet("Cat", "Tom");
		Act("MainMenu.Button_Singleplayer");
		// With a pet saved but none picked, a warning (Win[18]) opens over the main window and
		// nothing loads.
		Assert.True(Win[18].activeSelf && Win[0].activeSelf && !Win[7].activeSelf);
		Act("MainMenu.Button_Select_Pet_Warning_Close");
		Assert.False(Win[18].activeSelf);
		Assert.Equal(MenuScene.Name, World.Scene);
	}

	[Fact]
	public void PlayingOnlineOpensTheServerWindowAndLoadsTheChosenTown()
	{
		// Server 0 leads to the town without PVP, and server 1 to the PVP town.
		foreach (var (server, scene) in new[] { (0, "03_MiniTown_OnLine_No_PVP"), (1, "03_MiniTown_OnLine") })
		{
			// Each pass boots afresh, so the second server is tried from a clean menu.
			BootWithPickedPet();
			Act("MainMenu.Button_Play_OnLine");
			Assert.True(Win[20].activeSelf);
			Act("MainMenu.Button_Select_Server " + server);
			Assert.True(Win[7].activeSelf && !Win[20].activeSelf && Gui.loadingBar.fillAmount == 1f);
			World.Frames(2);
			Assert.Equal(scene, World.Scene);
		}
	}

	[Fact]
	public void RateQuitAndBackInItsOrder()
	{
		StartWith(() => { });
		Act("MainMenu.Button_Rate_Game", "MainMenu.Button_Quit");
		// Rating can't reach a store here and only logs that. Quit logs the call to
		// Application.Quit.
		Assert.True(World.Logged("Can't open application store right now") && World.Logged("Application.Quit"));
		Act("MainMenu.Button_Settings", "MainMenu.Button_InAppStoreOpen");
		Act("key Escape");
		// Escape first closes the starter pack window shown on this new run and leaves the store
		// open.
		Assert.True(!Win[19].activeSelf && Win[14].activeSelf);
		Act("MainMenu.Button_Back");
		// Back leaves the store and returns to settings.
		Assert.True(!Win[14].activeSelf && Win[2].activeSelf);
		Act("key Escape");
		// Escape from settings returns to the main window and hides settings' own button.
		Assert.True(!Win[2].activeSelf && Win[0].activeSelf && !Gui.buttons[0].activeSelf);
		Act("MainMenu.Button_Create_Pet 0", "MainMenu.Button_Create_Gender 0", "MainMenu.Button_Create_Race Cat", "key Escape");
		// Escape in the middle of creation abandons it: the preview is destroyed and the first
		// step is left ready for next time.
		Assert.True(!Win[1].activeSelf && Win[0].activeSelf && Win[8].activeSelf && !Win[9].activeSelf && Preview == null);
		// The race chosen before Escape is reset, so nothing of the abandoned pet carries over.
		Assert.Equal("Empty", (string)World.Find<PetCreation>().petRace);
		Act("key Escape");
		// Escape on the main window opens Win[4], and a second Escape closes it.
		Assert.True(Win[4].activeSelf);
		Act("key Escape");
		Assert.False(Win[4].activeSelf);
	}

	[Fact]
	public void MenuShowsSlotSummariesBuySlotTheStarterPackOnceAndPricesAfterASecond()
	{
		StartWith(() =>
		{
			// The summary labels read their level and age from these saved records.
			PetData.SaveSlotData(0, "Cat", 0, 1, "Tom", 3, 0, 2, 0, 100);
			// Slot 2 must be marked bought, or it would show "Buy slot" instead of its pet.
			ObscuredPrefs.SetInt("IsSlot2Bought", 1);
			PetData.SaveSlotData(2, "Dog", 1, 0, "Rex", 5, 0, 4, 0, 100);
		});
		Assert.Equal("Kitten Tom\nLevel: 3 Age: 2", Gui.menuLabel[19].text);
		Assert.Equal("Puppy Rex\nLevel: 5 Age: 4", Gui.menuLabel[21].text);
		// Labels 20, 81 and 82 belong to the slots that were not bought.
		Assert.Equal(("Buy slot", "Buy slot", "Buy slot"), (Gui.menuLabel[20].text, Gui.menuLabel[81].text, Gui.menuLabel[82].text));
		Assert.True(Win[19].activeSelf);

		SceneManager.LoadSceneAsync(MenuScene.Name);
		World.Frames(3);
		// The starter pack shows only on the first menu load of a run.
		Assert.False(Win[19].activeSelf);
		World.Run(0.9f);
		// Prices are still empty at 0.9 s and are filled in by 1.1 s.
		Assert.True(string.IsNullOrEmpty(Gui.menuLabel[26].text));
		World.Run(0.2f);
		Assert.Equal(("0.99 USD", "0.99 USD"), (Gui.menuLabel[26].text, Gui.menuLabel[78].text));
	}
}
