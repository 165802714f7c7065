// Minigames 0-5 (scenes 04_Minigame_0..5): each started from the town's minigames window, played
// through the engine stand-in's physics, where the player's input decides the result, and its
// payout seen on the town's HUD; then the payout rules, pause and the way home.
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using TouchControlsKit;
using UnityEngine;
using Xunit;

public class MinigameTests
{
	static void Do(params string[] actions) { foreach (string a in actions) Program.Act(a); }

	/// <summary>A cat made in the menu walks into the town and starts minigame n from the
	/// minigames window.</summary>
	static void FromTown(int n)
	{
		World.BootWithCat("Tom", 1);
		Engine.LoadNow(TownScene.Name);
		World.Run(0.5f);
		Do("enter MiniTownMinigamesTrigger", "MiniTownManager.Button_Start_Minigame " + n);
		World.Frames(14);
		Assert.Equal("04_Minigame_" + n, World.Scene);
	}

	/// <summary>Presses start and runs the countdown (2, 1, 0, -1, a second each).</summary>
	static void Start(int n) { Do("Minigame_" + n + "_Manager.Button_Start_Minigame"); World.Run(4.2f); }

	/// <summary>Restarts minigame n and starts it again.</summary>
	static void Restart(int n) { Do("Minigame_" + n + "_Manager.Button_Restart"); World.Frames(14); Start(n); }

	/// <summary>Runs frames, doing the player's part before each, until the run is over or the
	/// time is up; true when it is over.</summary>
	static bool Play(int n, float seconds, Action player = null)
	{
		GameObject result = Window(n, 5);
		for (int i = 0; i < seconds * 30 && !result.activeSelf; i++) { player?.Invoke(); World.Frames(); }
		return result.activeSelf;
	}

	static GameObject Window(int n, int i)
	{
		Component gui = Builder.Find(Builder.ScriptType("Minigame_" + n + "_GUI_Manager"));
		return ((GameObject[])gui.GetType().GetField("window").GetValue(gui))[i];
	}

	static int Label(int n, int i)
	{
		Component gui = Builder.Find(Builder.ScriptType("Minigame_" + n + "_GUI_Manager"));
		return int.Parse(((UnityEngine.UI.Text[])gui.GetType().GetField("label").GetValue(gui))[i].text);
	}

	static int Score(int n) => Label(n, 2);
	static int Result(int n) => Label(n, 3);

	/// <summary>Goes home; the town's HUD shows the gems the runs paid.</summary>
	static void HomeShows(int n, int gems)
	{
		Do("Minigame_" + n + "_Manager.Button_Go_Home_Ask", "Minigame_" + n + "_Manager.Button_Go_Home_Yes");
		World.Run(1.5f);
		Assert.Equal(TownScene.Name, World.Scene);
		Assert.Equal(gems, ObscuredPrefs.GetInt("PetGems"));
		Assert.Equal(gems.ToString(), World.Find<MiniTownGUI>().label[0].text);
	}

	static Transform Pet => Program.Pet().transform;

	/// <summary>Holds the joystick toward a point of the yard until the pet is there.</summary>
	static void WalkTo(Vector3 to)
	{
		for (int i = 0; i < 300; i++)
		{
			Vector3 d = to - Pet.position;
			d.y = 0;
			if (d.magnitude < 0.2f) break;
			TCKInput.SetAxis("Joystick0", d.normalized.x, d.normalized.z);
			World.Frames();
		}
		TCKInput.SetAxis("Joystick0", 0f, 0f);
	}

	static void Tap() => Engine.Tap(Vector2.zero);

	[Fact]
	public void Minigame0_AStillPetIsHitAndSteppingOutOfTheTomatoesPathScoresMore()
	{
		FromTown(0);
		Start(0);
		Assert.True(Play(0, 20f));
		int still = Result(0);

		// Dodging: away from any tomato flying at the pet's lane.
		Restart(0);
		Assert.False(Play(0, 30f, () =>
		{
			Transform pet = Pet;
			Transform near = Engine.objects.Select(o => o.GetComponent<Minigame_0_Tomato>()).Where(t => t != null && t.transform.position.z < pet.position.z)
				.Select(t => t.transform).Where(t => Mathf.Abs(t.position.x - pet.position.x) < 1.3f).OrderByDescending(t => t.position.z).FirstOrDefault();
			TCKInput.SetAxis("Joystick0", near == null ? 0f : pet.position.x >= near.position.x ? 1f : -1f, 0f);
		}));
		TCKInput.SetAxis("Joystick0", 0f, 0f);
		int dodged = Score(0);
		Assert.True(dodged > still, dodged + " <= " + still);
		// Restarting pays the unfinished run once.
		Do("Minigame_0_Manager.Button_Restart");
		World.Frames(14);
		HomeShows(0, still + dodged);
		Assert.Equal(still + dodged, ObscuredPrefs.GetInt("Minigame0Score"));
	}

	[Fact]
	public void Minigame1_TheArrowEndsARunWithoutJumpsAndJumpsInTimeScore()
	{
		FromTown(1);
		Start(1);
		Assert.True(Play(1, 10f));
		Assert.Equal(5, Result(1));

		// A tap about a second before the arrow reaches the pet (heading 0 or 180).
		Restart(1);
		var arrow = World.Find<Minigame_1_Arrow>();
		// The arrow speeds up at each mark until a jump can't come round in time.
		Assert.True(Play(1, 20f, () =>
		{
			float left = (180f - arrow.transform.eulerAngles.y % 180f) / arrow.arrowSpeed;
			if (left < 1.05f && left > 0.9f && !Pet.GetComponent<Animator>().GetBool("Jumping")) Tap();
		}));
		int jumped = Result(1);
		Assert.True(jumped >= 15, jumped.ToString());
		HomeShows(1, 5 + jumped);
	}

	[Fact]
	public void Minigame2_LeavingTheRoadEndsTheRunAndSteeringRoundObstaclesGoesFurther()
	{
		FromTown(2);
		Start(2);
		Engine.Hold(new Vector2(1000, 300));
		Assert.True(Play(2, 20f));
		Engine.Hold(null);
		Assert.True(Pet.position.x > 1.5f);
		int offRoad = Result(2);

		// Steering: to the wider side of the next obstacle ahead, within the road.
		Restart(2);
		Transform collider = World.Find<Minigame_2_PetCollider>().transform;
		Play(2, 30f, () =>
		{
			Transform pet = Pet;
			Transform next = Engine.objects.Where(o => o.name == "Block" && o.transform.position.z > collider.position.z - 0.6f)
				.OrderBy(o => o.transform.position.z).First().transform;
			float target = next.position.x >= 0 ? next.position.x - 1.1f : next.position.x + 1.1f;
			float heading = Mathf.Clamp((target - pet.position.x) * 60f, -50f, 50f), now = (pet.eulerAngles.y + 180f) % 360f - 180f;
			Engine.Hold(now < heading - 3f ? new Vector2(1000, 300) : now > heading + 3f ? new Vector2(100, 300) : (Vector2?)null);
		});
		Engine.Hold(null);
		Do("Minigame_2_Manager.Button_Pause");
		int steered = Score(2);
		Assert.True(steered > 20 && steered > offRoad, steered + " vs " + offRoad);
		HomeShows(2, offRoad + steered);
	}

	[Fact]
	public void Minigame3_BadlyTimedTapsFinishBehindTheBotsAndGoodTapsWin75()
	{
		FromTown(3);
		var gui = World.Find<Minigame_3_GUI_Manager>();
		Start(3);
		// Taps near the slider's ends give the worst grade.
		Assert.True(Play(3, 60f, () => { if (gui.slider.value > 5 && gui.slider.value < 12) Tap(); }));
		int slow = Result(3);
		Assert.True(slow < 75, slow.ToString());

		Restart(3);
		gui = World.Find<Minigame_3_GUI_Manager>();
		Assert.True(Play(3, 60f, () => { if (gui.slider.value >= 46 && gui.slider.value <= 54) Tap(); }));
		Assert.Equal(75, Result(3));
		HomeShows(3, slow + 75);
	}

	[Fact]
	public void Minigame4_AnObstacleStopsThePetUnlessItJumpsItToTheFinish()
	{
		FromTown(4);
		Start(4);
		Assert.True(Play(4, 10f));
		int stopped = Result(4);
		Assert.InRange(Pet.position.z, 10f, 12f);

		// A tap when the next obstacle is 1.3 ahead: the pet lifts off 0.9 s later from there.
		Restart(4);
		Assert.True(Play(4, 60f, () =>
		{
			Transform pet = Pet;
			float ahead = Engine.objects.Where(o => o.tag == "Obstacle").Select(o => o.transform.position.z - pet.position.z).Where(d => d > 0).DefaultIfEmpty(99).Min();
			if (ahead <= 1.3f && pet.position.y < 0.01f && !pet.GetComponent<Animator>().GetBool("Jumping")) Tap();
		}));
		Assert.True(Pet.position.z > 99f);
		int finished = Result(4);
		Assert.InRange(finished, 98, 100);
		HomeShows(4, stopped + finished);
	}

	[Fact]
	public void Minigame5_ABallPushedIntoTheHoleAddsTenAndFiveSeconds()
	{
		FromTown(5);
		var m = World.Find<Minigame_5_Manager>();
		Vector3 hole = World.Find<Minigame_5_Hole>().transform.position;
		Start(5);
		GameObject ball = GameObject.FindGameObjectWithTag("Ball");
		Assert.Equal(0f, ball.transform.position.y, 2);

		// Round the ball, well clear of it, to its far side from the hole, then walk through it
		// toward the hole.
		Vector3 at = ball.transform.position, aim = (hole - at).normalized, side = Vector3.Cross(aim, Vector3.up);
		if (Vector3.Dot(Pet.position - at, side) < 0) side = -side;
		foreach (Vector3 to in new[] { at + side * 3f, at - aim * 2.5f, hole }) WalkTo(to);
		int timer = m.timer;
		for (int i = 0; i < 150 && ball; i++) { timer = m.timer; World.Frames(); }
		// Five seconds more, less the timer's tick of 1 s when it falls in the same frame.
		Assert.InRange(m.timer - timer, 4, 5);
		Assert.False(ball);
		Assert.Equal(10, Score(5));
		World.Frames();
		Assert.NotNull(GameObject.FindGameObjectWithTag("Ball"));
		Assert.True(Play(5, 80f));
		Assert.Equal(10, Result(5));
		HomeShows(5, 10);
	}

	[Fact]
	public void ExpIsHalfTheScoreRaisedToOneAndCappedAtAThousand()
	{
		FromTown(0);
		World.Find<Minigame_0_Manager>().Add_Score(1);
		HomeShows(0, 1);
		Assert.Equal(1f, ObscuredPrefs.GetFloat("Pet0Exp"));

		// Going home pays an unfinished score of 2010, capped at 1000 exp, which levels the pet
		// from 1 to 4 (thresholds 100, 230, 529).
		Do("enter MiniTownMinigamesTrigger", "MiniTownManager.Button_Start_Minigame 1");
		World.Frames(14);
		World.Find<Minigame_1_Manager>().Add_Score(2010);
		HomeShows(1, 2011);
		Assert.Equal(2010, ObscuredPrefs.GetInt("Minigame1Score"));
		Assert.Equal(4, ObscuredPrefs.GetInt("Pet0Level"));
		Assert.Equal(1001f - 100 - 230 - 529, ObscuredPrefs.GetFloat("Pet0Exp"));
	}

	[Fact]
	public void PauseFreezesTheGameContinueRestoresItsSpeedAndEscapeClosesTheHomePrompt()
	{
		FromTown(2);
		var m = World.Find<Minigame_2_Manager>();
		var gui = World.Find<Minigame_2_GUI_Manager>();
		Start(2);
		World.Run(10.2f);
		Assert.Equal(1.5f, Time.timeScale);

		m.Button_Pause();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(gui.window[4].activeSelf);
		Assert.False(gui.window[3].activeSelf);
		float z = m.playerTransform.position.z;
		World.Run(12f);
		Assert.Equal(z, m.playerTransform.position.z);
		m.Button_Continue();
		Assert.Equal(1.5f, Time.timeScale);
		Assert.False(gui.window[4].activeSelf);
		World.Frames();
		Assert.True(m.playerTransform.position.z > z);

		// Escape pauses, continues, and closes the home prompt before anything else.
		Engine.PressKey(KeyCode.Escape);
		World.Frames();
		Assert.True(gui.window[4].activeSelf);
		Engine.PressKey(KeyCode.Escape);
		World.Frames();
		Assert.False(gui.window[4].activeSelf);
		m.Button_Go_Home_Ask();
		Assert.True(gui.window[6].activeSelf);
		Engine.PressKey(KeyCode.Escape);
		World.Frames();
		Assert.False(gui.window[6].activeSelf);
		Assert.False(gui.window[4].activeSelf);
		m.Button_Go_Home_Ask();
		m.Button_Go_Home_No();
		Assert.False(gui.window[6].activeSelf);
		Assert.Equal("04_Minigame_2", World.Scene);
	}
}
