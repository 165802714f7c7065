// The online towns (scenes 3 and 4) over the Photon stand-in: join, move, chat, commands, PVP,
// slides and apartments, leaving, failed connections.
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using TouchControlsKit;
using UnityEngine;
using Xunit;

public class OnlineTests
{
	/// <summary>
	/// xUnit runs the tests of one class one at a time, so these statics hold only the current
	/// test's town and pet.
	/// </summary>
	static MiniTownOnLine_UI ui;
	static GameObject pet;

	/// <summary>Boots, saves a cat "Tom" in slot 0 as the creation screen does, sets what the shops
	/// would have set, and loads the online town until the pet is in.</summary>
	static void Join(string scene, int wings = 0, int trail = 0, bool run = true)
	{
		World.BootWithCat("Tom", 1);
		// Gear prefs are written before the scene loads, so the pet that spawns reads them.
		ObscuredPrefs.SetInt("WingsToUse_PetSlot_0", wings);
		ObscuredPrefs.SetInt("TrailToUse_PetSlot_0", trail);
		Engine.LoadNow(scene);
		ui = World.Find<MiniTownOnLine_UI>();
		// With run false, pet keeps its old value, so callers must set it themselves after
		// advancing time.
		if (run) { World.Run(1.5f); pet = ui.onlinePet; }
	}

	static Vector3 At => pet.transform.position;
	/// <summary>
	/// The default 0.1 unit tolerance suits fixed spawn points. Moving checks pass a larger one.
	/// </summary>
	static bool Near(Vector3 a, Vector3 b, float d = 0.1f) => Vector3.Distance(a, b) < d;
	static Animator Anim => pet.GetComponent<Animator>();
	static string Chat => ui.label[3].text;
	/// <summary>
	/// Fires the trigger enter (or exit) between the pet and the object carrying T.
	/// </summary>
	static void Enter<T>(bool enter = true) where T : Component => Engine.Trigger(pet, World.Find<T>().gameObject, enter);

	[Fact]
	public void ConnectsJoinsSpawnsAndAnnounces()
	{
		Join(OnlineScenes.NoPvp, run: false);
		World.Frames(1);
		// One frame in, the connection is still in progress.
		Assert.StartsWith("Connecting", ui.label[0].text);
		World.Run(1.5f);
		pet = ui.onlinePet;
		Assert.Equal("Connected", ui.label[0].text);
		Assert.False(ui.window[0].activeSelf);
		Assert.True(ui.window[1].activeSelf);
		Assert.Equal(64, PhotonNetwork.roomMaxPlayers);
		Assert.True(World.Logged("[photon] connecting, version 1.25.1"));
		// This is the spawn point of the town without PVP. Other tests compare against it after
		// respawns.
		Assert.True(Near(At, new Vector3(-2f, 2f, 130f)));
		Assert.Equal("Player_Tom", pet.name);
		// The name plate shows a gender sign, the name, VIP level, level and age.
		Assert.Equal("♂Tom VIP: 0\nLv: 1 Age: 1", pet.GetComponent<MultiplayerPet_Init>().nameTextMesh.text);
		Assert.False(ui.window[7].activeSelf);
		// The camera follows at an offset of (0, 6, −3.5), within half a unit.
		Assert.True(Near(Camera.main.transform.position, At + new Vector3(0f, 6f, -3.5f), 0.5f));
		Assert.Contains("Tom has joined the game", Chat);
		Assert.Equal("Players: 1", ui.label[5].text);

		// A pet that died in the PVP town comes back there at the graveyard, with HP and frags shown.
		ObscuredPrefs.SetInt("IsPlayer_0 _Dead", 1);
		// The network is reset so that the second join starts from a disconnected state.
		PhotonNetwork.Reset();
		Engine.LoadNow(OnlineScenes.Pvp);
		World.Run(1.5f);
		pet = World.Find<MiniTownOnLine_UI>().onlinePet;
		// A saved dead flag puts the pet at the graveyard instead of the normal spawn.
		Assert.True(Near(At, new Vector3(-200f, 2f, 120f)));
		Assert.StartsWith("HP: 100    Frags: 0\n♂Tom", pet.GetComponent<MultiplayerPet_Init>().nameTextMesh.text);
	}

	[Fact]
	public void MovesJumpsDashesWalksFliesWithTrail()
	{
		Join(OnlineScenes.NoPvp, wings: 1, trail: 2);
		// Wearing wings shows the fly window (Win[7]).
		Assert.True(ui.window[7].activeSelf);
		var trail = pet.GetComponentInChildren<ParticleSystem>();
		// The trail emits only while the pet moves.
		Assert.False(trail.emission.enabled);
		Vector3 from = At;
		TCKInput.SetAxis("Joystick0", 1f, 0f);
		World.Run(1f);
		// One second at full right travels about 3.7 units, checked to one decimal place.
		Assert.Equal(3.7f, At.x - from.x, 1);
		Assert.True(trail.emission.enabled);
		TCKInput.SetAxis("Joystick0", 0f, 0f);
		World.Frames(1);
		Assert.False(trail.emission.enabled);

		from = At;
		ui.Button_Jump();
		World.Run(1.25f);
		Assert.True(At.y - from.y > 0.9f);
		// The extra second lets the pet land before the dash.
		World.Run(1f);

		ui.Button_Pet_Dash();
		from = At;
		TCKInput.SetAxis("Joystick0", 0f, 1f);
		World.Run(1f);
		// A dash covers about 6 units in one second, against 3.7 when running.
		Assert.Equal(6f, At.z - from.z, 1);
		Assert.True(Anim.GetBool("Dashing"));
		// This waits out the dash so that the walk check starts at normal speed.
		World.Run(4.5f);

		ui.Button_Pet_Walk();
		// The label names the mode the button would switch to next.
		Assert.Equal("Run\nMode", ui.label[17].text);
		from = At;
		World.Run(1f);
		// Walking covers about 1 unit a second.
		Assert.Equal(1f, At.z - from.z, 1);
		ui.Button_Pet_Walk();
		Assert.Equal("Walk\nMode", ui.label[17].text);
		TCKInput.SetAxis("Joystick0", 0f, 0f);

		from = At;
		ui.Button_Pet_Fly();
		World.Run(1.95f);
		Assert.True(At.y - from.y > 4f);
	}

	[Fact]
	public void ChatStarsBadWordsRefusesMarkupAndCoolsDown()
	{
		Join(OnlineScenes.NoPvp);
		ui.chatInput.text = "you bitch";
		ui.Button_Send_Chat_Message();
		// The filtered word is replaced by stars of the same length, and the input is cleared.
		Assert.Contains("Tom:</color><i> you ***** </i>", Chat);
		Assert.Equal("", ui.chatInput.text);
		ui.chatInput.text = "again";
		ui.Button_Send_Chat_Message();
		// A second message within the cooldown is dropped.
		Assert.DoesNotContain("again", Chat);
		World.Run(2.1f);
		// No new text is typed here: the refused send kept "again" in the input, and 2.1 s later
		// the same press sends it.
		ui.Button_Send_Chat_Message();
		Assert.Contains("again", Chat);

		// Another player's message reaches this chat box, filtered alike.
		OtherPlayer.Join("Rex", "Dog");
		OtherPlayer.As("Rex", "say", "shit happens");
		Assert.Contains("Rex:</color><i> **** happens", Chat);

		World.Run(2f);
		// Markup in a message is refused outright with the warning window (Win[6]).
		ui.chatInput.text = "<b>hi";
		ui.Button_Send_Chat_Message();
		Assert.True(ui.window[6].activeSelf);
		Assert.DoesNotContain("hi", Chat);
		ui.Button_Close_Censored_Word_Warning();
		Assert.False(ui.window[6].activeSelf);
	}

	[Fact]
	public void AnotherPlayersJoinAndLeaveNoticesAndThePlayerCount()
	{
		Join(OnlineScenes.NoPvp);
		GameObject dog = OtherPlayer.Join("Rex", "Dog");
		// Join notices are green and leave notices are red.
		Assert.Contains("<color=#64e000>Rex has joined the game</color>", Chat);
		World.Run(5f);
		// The player count only updates after a delay, so time is run before each check.
		Assert.Equal("Players: 2", ui.label[5].text);
		OtherPlayer.As("Rex", "leave");
		Assert.Contains("<color=#e00000>Rex has left the game</color>", Chat);
		World.Run(5f);
		Assert.Equal("Players: 1", ui.label[5].text);
		// Unity's bool conversion is false for a destroyed object, so the leaving pet has been
		// removed.
		Assert.False(dog);
	}

	[Fact]
	public void CommandsEmotionsAndSoundWithCooldowns()
	{
		Join(OnlineScenes.NoPvp);
		ui.Button_Command_Panel(0);
		ui.Button_Pet_Do_Command(0);
		World.Frames(1);
		Assert.True(Anim.GetBool("Sleeping"));
		// Choosing a command closes the command panel (Win[13]) and starts its cooldown.
		Assert.False(ui.window[13].activeSelf);
		Assert.True(ui.cdFX[0].fillAmount > 0.9f);
		// Command 2 during the cooldown is ignored, so the pet keeps sleeping.
		ui.Button_Pet_Do_Command(2);
		Assert.True(Anim.GetBool("Sleeping"));
		World.Run(3.1f);
		Assert.Equal(0f, ui.cdFX[3].fillAmount);
		foreach (var (cmd, pose) in new[] { (1, "Pooing"), (3, "LyingDown"), (2, null as string) })
		{
			ui.Button_Pet_Do_Command(cmd);
			World.Frames(1);
			// Each command sets only its own pose. Command 2 clears them all.
			foreach (string p in new[] { "Sleeping", "Pooing", "LyingDown" }) Assert.Equal(p == pose, Anim.GetBool(p));
			World.Run(3.1f);
		}

		var face = pet.GetComponent<MultiplayerPet_Init>().emotion.GetComponent<MeshRenderer>();
		ui.Button_Pet_Send_Emotion(4);
		Assert.True(face.enabled);
		Assert.Equal("Emotion_4", face.material.name);
		ui.Button_Pet_Send_Emotion(5);
		// An emotion sent while another is showing is ignored.
		Assert.Equal("Emotion_4", face.material.name);
		World.Run(2.1f);
		// The face hides again after about two seconds.
		Assert.False(face.enabled);

		ui.Button_Pet_Do_Sound();
		// A cat's sound is the "Meow" clip.
		Assert.Equal("Meow", pet.GetComponent<AudioSource>().clip.name);
		Assert.True(pet.GetComponent<AudioSource>().isPlaying);
	}

	/// <summary>Records the DamageHPRPC calls that reach another player's pet.</summary>
	class Hits : MonoBehaviour
	{
		public List<PhotonPlayer> from = new List<PhotonPlayer>();
		/// <summary>
		/// The remote call reaches this method by its name, and the sender of each call is
		/// recorded.
		/// </summary>
		[PunRPC] void DamageHPRPC(int sound, PhotonMessageInfo info) => from.Add(info.sender);
	}

	[Fact]
	public void PvpHitsTakeTenHpUntilDeathAndFragTheAttackerSafeAreaProtects()
	{
		Join(OnlineScenes.Pvp);
		GameObject dog = OtherPlayer.Join("Rex", "Dog");
		Hits hits = dog.AddComponent<Hits>();
		ui.Button_Attack();
		// The dog is out of reach at spawn, so nothing is hit.
		Assert.Empty(hits.from);
		// This waits out the attack cooldown before the next try.
		World.Run(2.1f);
		// One unit in front of the spawn point, within biting range.
		dog.transform.position = new Vector3(-2f, 2f, 131f);
		ui.Button_Attack();
		Assert.Equal(new[] { PhotonNetwork.player }, hits.from);
		Assert.Equal("Player_Rex", dog.name);
		// A pet that bears our pet's name is bitten alike.
		World.Run(2.1f);
		// The dog is moved out of range so that only the twin can be hit.
		dog.transform.position = new Vector3(-2f, 2f, 140f);
		GameObject twin = OtherPlayer.Join("Tom", "Cat");
		twin.transform.position = new Vector3(-2f, 2f, 131f);
		Hits twinHits = twin.AddComponent<Hits>();
		ui.Button_Attack();
		Assert.Single(twinHits.from);

		var me = pet.GetComponent<MultiplayerPet_Init>();
		Enter<Safe_Area_Trigger>();
		OtherPlayer.As("Rex", "bite");
		// Inside the safe area a bite does no damage.
		Assert.Equal(100, me.petHP);
		Enter<Safe_Area_Trigger>(false);
		Assert.True(ui.window[9].activeSelf);
		OtherPlayer.As("Rex", "bite");
		// Each bite takes 10 HP, so ten bites take 100 down to 0.
		Assert.Equal(90, me.petHP);
		Assert.StartsWith("HP: 90", me.nameTextMesh.text);
		for (int i = 0; i < 9; i++) OtherPlayer.As("Rex", "bite");
		Assert.Equal(0, me.petHP);
		// At 0 HP the pet is moved to the graveyard.
		Assert.True(Near(At, new Vector3(-200f, 2f, 120f)));
		// The pet that landed the killing bite gets one frag.
		Assert.Equal(1, dog.GetComponent<PhotonView>().owner.GetScore());
	}

	[Fact]
	public void DeadPetCountsDownAndRisesWithFullHp()
	{
		Join(OnlineScenes.Pvp);
		var me = pet.GetComponent<MultiplayerPet_Init>();
		// HP is zeroed directly, without a fight.
		me.petHP = 0;
		// Falling off the graveyard lands the dead pet back in it, where its countdown starts.
		pet.transform.position = new Vector3(-190f, -20f, 120f);
		World.Frames(2);
		Assert.True(Near(At, new Vector3(-200f, 2f, 120f)));
		Assert.True(ui.window[10].activeSelf);
		Assert.True(Camera.main.GetComponent<MultiplayerCamera_Manager>().deadEffect.enabled);
		Assert.False(ui.ressurect_Button.interactable);
		Assert.Equal(1, ObscuredPrefs.GetInt("IsPlayer_0 _Dead"));
		World.Run(5.1f);
		// At 5.1 s the countdown reads 15, and by 22.1 s it has ended.
		Assert.Equal("15", ui.label[19].text);
		World.Run(17f);
		Assert.Equal("Tap to rise\nfrom the dead", ui.label[19].text);
		Assert.True(ui.ressurect_Button.interactable);
		ui.Button_Rise_From_The_Dead();
		Assert.Equal(100, me.petHP);
		// Rising restores full HP, moves the pet back to the town spawn and clears the saved dead
		// flag.
		Assert.True(Near(At, new Vector3(-2f, 2f, 130f)));
		Assert.False(ui.window[10].activeSelf);
		Assert.Equal(0, ObscuredPrefs.GetInt("IsPlayer_0 _Dead"));
	}

	[Fact]
	public void SlidesThroughCheckpointsJumpPadAndApartments()
	{
		Join(OnlineScenes.NoPvp);
		// A slide asked for mid-jump is refused, and the pet is not left stuck.
		Enter<MiniTownOnLine_Slide_Trigger>();
		// The slide is accepted 0.5 s into the jump, while the pet is still in the air.
		ui.Button_Jump();
		World.Run(0.5f);
		ui.Button_Slide_Yes();
		World.Run(2f);
		Assert.False(pet.GetComponent<MultiplayerPet_Controller>().sliding);
		Enter<MiniTownOnLine_Slide_Trigger>();
		Assert.True(ui.window[8].activeSelf);
		ui.Button_Slide_Yes();
		Assert.False(ui.window[8].activeSelf);
		// Accepting the slide moves the pet to its start.
		Assert.True(Near(At, new Vector3(-16.7f, 9.55f, 87f)));
		// Each checkpoint the pet slides into sends it on to the next, down to the finish.
		foreach (string cp in new[] { "Slide_Checkpoint_1", "Slide_Checkpoint_2", "Slide_Finish" })
		{
			Vector3 c = GameObject.Find(cp).transform.position;
			// Up to 60 frames are allowed for the pet to come within 2 units of each checkpoint.
			for (int i = 0; i < 60 && !Near(At, c, 2f); i++) World.Frames();
			Assert.True(Near(At, c, 2f), cp);
		}
		World.Frames();
		Assert.False(pet.GetComponent<MultiplayerPet_Controller>().sliding);
		Vector3 from = At;
		TCKInput.SetAxis("Joystick0", 1f, 0f);
		World.Run(0.5f);
		TCKInput.SetAxis("Joystick0", 0f, 0f);
		// After the finish the joystick moves the pet again, more than 1 unit in 0.5 s.
		Assert.True(At.x > from.x + 1f);

		from = At;
		Enter<MiniTownOnLine_Jumper>();
		World.Run(0.4f);
		// 15 units a second for 0.3 s: nine or ten frames, as the clock falls.
		Assert.InRange(At.y - from.y, 4.4f, 5.1f);
		Enter<Falling_Respawn_Trigger>();
		// The falling trigger returns the pet to the town spawn.
		Assert.True(Near(At, new Vector3(-2f, 2f, 130f)));

		Enter<MiniTownApartmentEntranceTrigger>();
		Assert.True(ui.window[15].activeSelf);
		ui.Button_Apartment_Enter(0);
		// Apartment 0's entrance puts the pet inside it.
		Assert.True(Near(At, new Vector3(150f, 0.2f, 94f)));
		Enter<MiniTownApartmentExitTrigger>();
		Assert.True(ui.window[16].activeSelf);
		ui.Button_Apartment_Exit(0);
		// Leaving puts the pet at the door outside and closes the exit window.
		Assert.True(Near(At, new Vector3(-11f, 0.5f, 94.5f)));
		Assert.False(ui.window[16].activeSelf);
	}

	[Fact]
	public void LeavesByPauseMenuSavingHpAndLoadsTheOfflineTown()
	{
		Join(OnlineScenes.Pvp);
		OtherPlayer.Join("Rex", "Dog");
		// One bite leaves 90 HP, which should be saved on leaving.
		OtherPlayer.As("Rex", "bite");
		Enter<MiniTownOffLineTownPortalTrigger>();
		Assert.True(ui.window[12].activeSelf);
		// The portal's window (Win[12]) is left by walking out; the pause menu is used instead.
		Enter<MiniTownOffLineTownPortalTrigger>(false);
		ui.Button_Pause_Menu();
		ui.Button_Quit_To_OffLine_Ask();
		Assert.True(ui.window[4].activeSelf);
		ui.Button_Quit_To_OffLine_Yes();
		// The current HP is saved for slot 0 before disconnecting.
		Assert.Equal(90, ObscuredPrefs.GetInt("Pet0HP"));
		Assert.Contains("Tom has left the game", Chat);
		World.Run(0.4f);
		// The loading window (Win[2]) is up by 0.4 s, and the connection is closed.
		Assert.True(ui.window[2].activeSelf);
		Assert.False(PhotonNetwork.connected);
		// The offline town's own scripts start in the frame it loads; its scene is another job.
		World.Run(0.5f);
		Assert.Equal(TownScene.Name, World.Scene);
	}

	[Fact]
	public void CameraZoomsAndAHiddenBannerComesBackAfter45s()
	{
		Join(OnlineScenes.NoPvp);
		// Three zoom-ins bring the camera from (0, 6, −3.5) to (0, 4, −2.3) behind the pet.
		for (int i = 0; i < 3; i++) ui.Button_Zoom_Camera(1);
		World.Run(2f);
		Assert.True(Near(Camera.main.transform.position, At + new Vector3(0f, 4f, -2.3f)));
		ui.Button_Banner_Hide();
		Assert.False(ui.window[5].activeSelf);
		Assert.True(World.Logged("[ads] banner hidden"));
		World.Run(44f);
		// The banner is still hidden at 44 s and back by 45.1 s.
		Assert.False(ui.window[5].activeSelf);
		World.Run(1.1f);
		Assert.True(ui.window[5].activeSelf);
	}

	[Fact]
	public void FailedConnectionAndFullServerShowTheirWindows()
	{
		Join(OnlineScenes.NoPvp, run: false);
		// This is set before any run time passes, so the very first connect attempt fails.
		PhotonNetwork.unreachable = true;
		World.Run(1f);
		Assert.Equal("Can't connect to the server\nPlease check your internet connection", ui.label[0].text);
		// No pet spawns when the connection fails.
		Assert.Null(ui.onlinePet);

		Join(OnlineScenes.Pvp, run: false);
		PhotonNetwork.serverFull = true;
		World.Run(1f);
		Assert.Equal("Too much players OnLine\nPlease try again later", ui.label[0].text);
		// The full-server message's button reads "Okay", and pressing it leaves for the offline
		// town.
		Assert.Equal("Okay", ui.label[1].text);
		ui.Button_Quit_To_OffLine_Yes();
		World.Run(0.5f);
		Assert.Equal(TownScene.Name, World.Scene);
	}
}
