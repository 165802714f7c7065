// The offline town (02_MiniTown): each job through the real scene, with a pet made as the menu
// makes one.
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the offline town scene through its jobs the way a player would: each test boots a cat
/// saved in slot 0, loads the town, and then issues text actions (joystick moves, waits, button
/// names, trigger enters, key presses) through Program.Act. State is checked on the pet, the
/// camera, the GUI's numbered window and label arrays, and ObscuredPrefs. Town stores the pet and
/// gem count first and Reload rebuilds the scene, so any pref a test writes only takes effect after
/// a Reload. Day-gated features are moved on by writing Yesterday into their last-day prefs before
/// reloading.
/// </summary>
public class TownTests
{
	/// <summary>
	/// Yesterday as a whole-day count since DateTime.MinValue; writing it into a last-day pref
	/// makes the next load treat today as a new day.
	/// </summary>
	static readonly int Yesterday = (DateTime.Today.AddDays(-1) - DateTime.MinValue).Days;

	/// <summary>Boots, saves a cat "Rex" (fur 2) in slot 0 as the menu does, and walks into town.</summary>
	static GameObject Town(int gems = 0)
	{
		World.BootWithCat("Rex", 2);
		// The gem count is saved before the scene loads, so the HUD reads the value at start-up.
		PetData.petGems = gems;
		PetData.SaveGems();
		return Reload();
	}

	static GameObject Reload()
	{
		// Loads the scene and runs half a simulated second so spawning and start-up finish before
		// the pet is fetched.
		Engine.LoadNow(TownScene.Name);
		World.Run(0.5f);
		return Program.Pet();
	}

	/// <summary>
	/// Runs the actions in order, so a "wait" only advances time after the earlier actions have
	/// been applied.
	/// </summary>
	static void Do(params string[] actions) { foreach (string a in actions) Program.Act(a); }

	/// <summary>
	/// Looked up on every use, so after a Reload it returns the new scene's GUI instead of a
	/// destroyed one.
	/// </summary>
	static MiniTownGUI Gui => World.Find<MiniTownGUI>();

	/// <summary>
	/// Passes when the two points are under eps apart (0.05 by default); the failure message shows
	/// both vectors.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float eps = 0.05f) =>
		Assert.True(Vector3.Distance(expected, actual) < eps, expected + " != " + actual);

	[Fact]
	public void SavedPetSpawnsWithItsDataAndGearAndIsHandedOn()
	{
		Town();
		// Hat 4 is chosen after the first load, and the Reload below is what makes the pet spawn
		// wearing it.
		ObscuredPrefs.SetInt("HatToUse_PetSlot_0", 4);
		GameObject pet = Reload();
		Assert.Equal("Player_Rex", pet.name);
		Assert.Equal("Fur_Cat_2", pet.GetComponentInChildren<SkinnedMeshRenderer>().material.GetTexture("_MainTex").name);
		// The hat is expected as the first child of the head slot at the end of this bone path.
		Assert.Equal("Hat_4(Clone)", pet.transform.Find("cu_cat_spine/cu_cat_spine1/cu_cat_spine2/cu_cat_neck0/cu_cat_neck1/cu_cat_head/headSlot").GetChild(0).name);
		Assert.NotNull(pet.GetComponent<SP_PetController>());
		Assert.Same(pet, World.Find<MiniTownManager>().petPlayer);
		Assert.Same(pet, World.Find<MiniTownFashionShopManager>().playerPet);
		Assert.Same(pet, World.Find<MiniTownVIPStoreManager>().playerPet);
		Assert.Equal(1, ObscuredPrefs.GetInt("FirstPlay"));
		// With no wings equipped, window 7 stays hidden; once wings are set it is shown.
		Assert.False(Gui.window[7].activeSelf);
		World.Run(3f);
		// After three seconds the camera has settled at 6 up and 3.5 behind the pet.
		Near(pet.transform.position + new Vector3(0f, 6f, -3.5f), Camera.main.transform.position);
	}

	[Fact]
	public void JoystickMovesThePet()
	{
		GameObject pet = Town();
		Vector3 start = pet.transform.position;
		Do("move 1 0", "wait 1");
		// Expected run distance along x: 3.7 × 31 / 30 ≈ 3.82 units.
		Near(start + new Vector3(3.7f * 31 / 30, 0f, 0f), pet.transform.position);
		Assert.True(pet.GetComponent<Animator>().GetBool("Moving"));
		Do("move 0 0");
		Assert.False(pet.GetComponent<Animator>().GetBool("Moving"));
	}

	[Fact]
	public void JumpWalkDashAndFlyWithWings()
	{
		GameObject pet = Town();
		float y = pet.transform.position.y;
		Do("MiniTownManager.Button_Jump", "wait 1.5");
		// The pet is still between 1 and 1.25 units above its start 1.5 s after the jump.
		Assert.InRange(pet.transform.position.y - y, 1f, 1.25f);
		Do("MiniTownManager.Button_Pet_Walk");
		// After one press the toggle label reads "Run\nMode", and a second press brings back
		// "Walk\nMode".
		Assert.Equal("Run\nMode", Gui.label[74].text);
		float z = pet.transform.position.z;
		Do("move 0 1", "wait 1", "move 0 0");
		// Walking covers about 1 unit in a second, compared with about 3.8 when running.
		Assert.InRange(pet.transform.position.z - z, 0.95f, 1.1f);
		Do("MiniTownManager.Button_Pet_Walk", "MiniTownManager.Button_Pet_Dash");
		Assert.Equal("Walk\nMode", Gui.label[74].text);
		z = pet.transform.position.z;
		Do("move 0 1", "wait 1");
		Assert.True(pet.GetComponent<Animator>().GetBool("Dashing"));
		Do("move 0 0");
		Assert.InRange(pet.transform.position.z - z, 5.9f, 6.4f);
		Do("wait 0.1");
		// Dashing is still set 0.1 s after the stick is released.
		Assert.True(pet.GetComponent<Animator>().GetBool("Dashing"));

		ObscuredPrefs.SetInt("WingsToUse_PetSlot_0", 3);
		pet = Reload();
		Assert.True(Gui.window[7].activeSelf);
		y = pet.transform.position.y;
		Do("MiniTownManager.Button_Pet_Fly", "wait 2.2");
		// About 5 units of height after 2.2 s of flight.
		Assert.InRange(pet.transform.position.y - y, 4.9f, 5.2f);
	}

	[Fact]
	public void BedBasinAndToiletActionsToggleWithTheirLabels()
	{
		GameObject pet = Town();
		var control = pet.GetComponent<SP_PetController>();
		// The sleep button is pressed while the pet is inside the bed trigger.
		Do("enter MiniTown_Bed_Trigger", "MiniTownManager.Button_Sleep");
		Assert.True(Gui.window[24].activeSelf);
		Assert.True(control.isSleeping);
		Assert.Equal("WAKE UP", Gui.label[67].text);
		Vector3 at = pet.transform.position;
		Do("move 1 0", "wait 0.5", "move 0 0");
		// Exact equality: the joystick does not move the pet while it sleeps.
		Assert.Equal(at, pet.transform.position);
		Do("MiniTownManager.Button_Sleep", "exit MiniTown_Bed_Trigger");
		Assert.False(control.isSleeping);
		Assert.Equal("SLEEP", Gui.label[67].text);
		Assert.False(Gui.window[24].activeSelf);

		Do("enter MiniTown_Basin_Trigger", "MiniTownManager.Button_Eat");
		Assert.True(Gui.window[25].activeSelf);
		Assert.True(control.isEating);
		Assert.Equal("STOP", Gui.label[68].text);
		Do("MiniTownManager.Button_Eat");
		Assert.Equal("EAT", Gui.label[68].text);

		Do("enter MiniTown_Toilet_Trigger", "MiniTownManager.Button_Bathroom");
		Assert.True(Gui.window[26].activeSelf);
		Assert.True(control.isPooing);
		Assert.Equal("STOP", Gui.label[69].text);
		Do("MiniTownManager.Button_Bathroom");
		Assert.False(control.isPooing);
		Assert.Equal("USE THE BATHROOM", Gui.label[69].text);
	}

	[Fact]
	public void HomeEntranceAndExitTeleportPetAndCamera()
	{
		GameObject pet = Town();
		Engine.Trigger(pet, World.Find<MiniTownMyHomeEntranceTrigger>().gameObject, true);
		Assert.Equal(new Vector3(90f, 1f, 128f), pet.transform.position);
		// In both the home and the town, the camera lands exactly 4 units above the pet.
		Assert.Equal(new Vector3(90f, 5f, 128f), Camera.main.transform.position);
		Engine.Trigger(pet, World.Find<MiniTownMyHomeExitTrigger>().gameObject, true);
		Assert.Equal(new Vector3(-2f, 1f, 130f), pet.transform.position);
		Assert.Equal(new Vector3(-2f, 5f, 130f), Camera.main.transform.position);
	}

	[Fact]
	public void CameraZoomsInAndOutWithinItsLimits()
	{
		GameObject pet = Town();
		// One zoom in changes the settled offset from (0, 6, -3.5) to (0, 5, -2.9).
		Do("MiniTownGUI.Button_Camera_Zoom 1", "wait 3");
		Near(pet.transform.position + new Vector3(0f, 5f, -2.9f), Camera.main.transform.position);
		// One step in and then four steps out settle at (0, 8, -4.5).
		Do("MiniTownGUI.Button_Camera_Zoom -1", "MiniTownGUI.Button_Camera_Zoom -1", "MiniTownGUI.Button_Camera_Zoom -1", "MiniTownGUI.Button_Camera_Zoom -1", "wait 3");
		Near(pet.transform.position + new Vector3(0f, 8f, -4.5f), Camera.main.transform.position);
	}

	[Fact]
	public void HudShowsThePetAndTheGemStoreGoesThroughBilling()
	{
		Town(gems: 120);
		Assert.Equal("120", Gui.label[0].text);
		Assert.Equal("Rex", Gui.label[1].text);
		Assert.Equal("Level: 1", Gui.label[2].text);
		Assert.Equal("Your Level: 1", Gui.label[7].text);
		Assert.Equal("VIP: 0", Gui.label[46].text);
		Assert.Equal(0f, Gui.expBar.fillAmount);

		Do("enter MiniTownGemsStoreTrigger", "MiniTownManager.Button_Buy_Gems 2", "wait 0.1");
		Assert.True(Gui.window[3].activeSelf);
		Assert.True(World.Logged("[billing] purchase play_market_gems_pack_2"));
		// The purchase is only logged, so the gem count stays at 120 until a billing result
		// arrives.
		Assert.Equal(120, (int)PetData.petGems);
		// The billing manager's result window, and Escape closing it.
		InAppBillingManager.mGUI.SendMessage("ShowInAppPurchaseWindowUnsuccessfully");
		Assert.True(Gui.window[16].activeSelf);
		Assert.Equal("Purchase completed UNSUCCESSFULLY", Gui.label[47].text);
		Do("key Escape");
		Assert.False(Gui.window[16].activeSelf);
	}

	[Fact]
	public void DailyQuestShowsProgressPaysOnceAndRenewsNextDay()
	{
		Town();
		var giver = World.Find<DailyQuestGiver>();
		// The quest index comes from prefs and is used both in the text table and in the reward
		// array below.
		int quest = ObscuredPrefs.GetInt("Quest");
		Assert.Equal("New\nQuest", giver.questGiver_TextMesh.text);
		Do("enter DailyQuestGiver");
		Assert.True(Gui.window[14].activeSelf);
		Assert.Equal(LanguageManager.dailyQuestText[quest] + "\n\nCollected: 0", Gui.label[9].text);
		Do("key Escape");
		Assert.False(Gui.window[14].activeSelf);
		Assert.True(Gui.window[0].activeSelf);

		// A score of 500 in that quest's minigame is enough to make the giver offer the reward.
		ObscuredPrefs.SetInt("Minigame" + quest + "Score", 500);
		Reload();
		giver = World.Find<DailyQuestGiver>();
		Assert.Equal("Take\nReward", giver.questGiver_TextMesh.text);
		// The reward per quest index; an index outside 0–5 would throw here.
		int reward = new[] { 50, 75, 100, 75, 100, 100 }[quest];
		Do("enter DailyQuestGiver");
		Assert.Equal(reward.ToString(), Gui.label[49].text);
		Do("DailyQuestGiver.Button_AcceptReward");
		// Town saved 0 gems, so after paying, the stored total equals the reward.
		Assert.Equal(reward, ObscuredPrefs.GetInt("PetGems"));
		Reload();
		Assert.Equal("Come\nTomorrow", World.Find<DailyQuestGiver>().questGiver_TextMesh.text);
		Do("enter DailyQuestGiver");
		// Once paid, entering the giver opens neither the reward window nor the quest window.
		Assert.False(Gui.window[15].activeSelf);
		Assert.False(Gui.window[14].activeSelf);

		// Moving the quest day back gives a new quest, and the score for the old quest is reset to
		// 0.
		ObscuredPrefs.SetInt("LastDayDailyQuest", Yesterday);
		Reload();
		Assert.Equal("New\nQuest", World.Find<DailyQuestGiver>().questGiver_TextMesh.text);
		Assert.NotEqual(quest, ObscuredPrefs.GetInt("Quest"));
		Assert.Equal(0, ObscuredPrefs.GetInt("Minigame" + quest + "Score"));
	}

	[Fact]
	public void EachGemGivesOneGemOnceADay()
	{
		GameObject pet = Town();
		// Entering twice still pays only one gem, and Gem_2 stays gone even after a Reload.
		Do("enter Gem", "enter Gem");
		Assert.Equal(1, (int)PetData.petGems);
		Assert.Equal("1", Gui.label[0].text);
		Assert.Null(GameObject.Find("Gem_2"));
		pet = Reload();
		Assert.Null(GameObject.Find("Gem_2"));
		// A different gem (Gem_1) still pays on the same day.
		Engine.Trigger(pet, GameObject.Find("Gem_1"), true);
		Assert.Equal(2, (int)PetData.petGems);

		// After the day moves back, Gem_0 pays again and the stored total reaches 3.
		ObscuredPrefs.SetInt("LastDayGem", Yesterday);
		pet = Reload();
		Engine.Trigger(pet, GameObject.Find("Gem_0"), true);
		Assert.Equal(3, ObscuredPrefs.GetInt("PetGems"));
	}

	[Fact]
	public void CyberDogIsCaughtOnceADay()
	{
		Town();
		Do("enter Dog_Cyber");
		Assert.Equal(1, ObscuredPrefs.GetInt("CyberDogCaught"));
		Assert.True(Gui.label[77].gameObject.activeSelf);
		Assert.Null(World.Find<Dog_Cyber>());
		Reload();
		Assert.Null(World.Find<Dog_Cyber>());

		// Moving the cyber day back brings the dog back and clears the caught flag.
		ObscuredPrefs.SetInt("CyberLastDay", Yesterday);
		Reload();
		Assert.NotNull(World.Find<Dog_Cyber>());
		Assert.Equal(0, ObscuredPrefs.GetInt("CyberDogCaught"));
	}

	[Fact]
	public void ExpStoreSellsExpForGemsAndRefusesWhenTooFew()
	{
		Town(gems: 5000);
		// Pack 5 spends all 5000 gems.
		Do("enter MiniTownExpStoreTrigger", "MiniTownManager.Button_Buy_Exp 5");
		Assert.True(Gui.window[12].activeSelf);
		// 10000 exp climbs five levels (thresholds 100, 230, 529, 1217, 2799), 5125 towards 6438.
		Assert.Equal(0, ObscuredPrefs.GetInt("PetGems"));
		Assert.Equal(6, ObscuredPrefs.GetInt("Pet0Level"));
		Assert.Equal(5125f, ObscuredPrefs.GetFloat("Pet0Exp"));
		Assert.Equal("0", Gui.label[0].text);
		Assert.Equal("Level: 6", Gui.label[2].text);
		Assert.Equal("Your Level: 6", Gui.label[7].text);
		// 5125 / 6438 ≈ 0.796, compared to three decimal places.
		Assert.Equal(0.796f, Gui.expBar.fillAmount, 3);

		// Buying pack 0 with no gems is refused, and gems and exp are left unchanged.
		Do("MiniTownManager.Button_Buy_Exp 0");
		Assert.Equal("Not enough gems", Gui.label[36].text);
		Assert.Equal(0, (int)PetData.petGems);
		Assert.Equal(5125f, ObscuredPrefs.GetFloat("Pet0Exp"));
	}

	[Fact]
	public void MinigameLoadsBehindTheLoadingWindow()
	{
		Town();
		Do("enter MiniTownMinigamesTrigger");
		Assert.True(Gui.window[4].activeSelf);
		Do("MiniTownManager.Button_Start_Minigame 3");
		Assert.True(Gui.window[2].activeSelf);
		Assert.False(Gui.window[4].activeSelf);
		// The loading bar is at 0.9 and the interstitial ad has been logged before the scene
		// change.
		Assert.Equal(0.9f, Gui.loadingBar.fillAmount);
		Assert.True(World.Logged("interstitial shown"));
		// The scene switch happens one frame after the start button.
		World.Frames(1);
		Assert.Equal("04_Minigame_3", World.Scene);
	}

	[Fact]
	public void PortalLoadsTheChosenOnlineTown()
	{
		Town();
		Do("enter MiniTownOnLineTownPortalTrigger");
		Assert.True(Gui.window[28].activeSelf);
		Do("MiniTownManager.Button_Select_Server 1");
		Assert.True(Gui.window[2].activeSelf);
		World.Frames(1);
		Assert.Equal(OnlineScenes.Pvp, World.Scene);
	}

	[Fact]
	public void PauseMenuContinuesAndQuitsToTheMainMenu()
	{
		Town();
		Do("MiniTownManager.Button_Pause_Menu");
		Assert.True(Gui.window[1].activeSelf);
		Assert.False(Gui.window[0].activeSelf);
		Do("key Escape");
		Assert.False(Gui.window[1].activeSelf);
		Assert.True(Gui.window[0].activeSelf);
		Do("MiniTownManager.Button_Pause_Menu", "MiniTownManager.Button_Quit_To_Main_Menu", "wait 0.1");
		Assert.Equal(MenuScene.Name, World.Scene);
	}

	[Fact]
	public void FallingOffRespawnsAtTheSpawnPoint()
	{
		GameObject pet = Town();
		// A point far below the map, so that the respawn trigger's effect is clear.
		pet.transform.position = new Vector3(10f, -25f, 60f);
		Do("enter Falling_Respawn_Trigger_OffLine");
		// The respawn point is 1 unit higher than the home exit point.
		Assert.Equal(new Vector3(-2f, 2f, 130f), pet.transform.position);
	}
}
