// Minigames 0-5 (scenes 04_Minigame_0..5): each played through its scene from the start button to
// the payout, then the payout rules, restart, pause and the way home. The test plays the physics:
// it delivers the triggers the colliders would meet.
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using TouchControlsKit;
using UnityEngine;
using Xunit;

public class MinigameTests
{
	/// <summary>A saved cat in slot 0 chosen to play, minigame n loaded and its pet spawned.</summary>
	static void Play(int n)
	{
		World.Boot();
		PetData.SaveSlotData(0, "Cat", 0, 0, "Tom", 1, 0, 1, 0, 100);
		PetData.petToPlay = 0;
		Load(n);
	}

	static void Load(int n)
	{
		Engine.LoadNow("04_Minigame_" + n);
		World.Frames(12);
	}

	/// <summary>Presses start and runs the countdown (2, 1, 0, -1, a second each).</summary>
	static void Start(System.Action button) { button(); World.Run(4.2f); }

	static int Saved(string key) => ObscuredPrefs.GetInt(key);
	static float Exp => ObscuredPrefs.GetFloat("Pet0Exp");

	static void AssertPaid(int gems, int n, int score, float exp)
	{
		Assert.Equal(gems, (int)PetData.petGems);
		Assert.Equal(gems, Saved("PetGems"));
		Assert.Equal(score, Saved("Minigame" + n + "Score"));
		Assert.Equal(exp, Exp);
	}

	static int Count<T>() where T : Component => Engine.objects.Count(o => o.GetComponent<T>() != null);

	/// <summary>The oldest tomato in flight, after at least one frame.</summary>
	static GameObject NextTomato()
	{
		do World.Frames(); while (World.Find<Minigame_0_Tomato>() == null);
		return World.Find<Minigame_0_Tomato>().gameObject;
	}

	/// <summary>The ball waiting in the yard, after at least one frame.</summary>
	static GameObject Ball()
	{
		do World.Frames(); while (GameObject.FindGameObjectWithTag("Ball") == null);
		return GameObject.FindGameObjectWithTag("Ball");
	}

	[Fact]
	public void Minigame0_DodgedTomatoesScoreAndACaughtOneEndsThePaidRun()
	{
		Play(0);
		var m = World.Find<Minigame_0_Manager>();
		var gui = World.Find<Minigame_0_GUI_Manager>();
		Assert.NotNull(m.playerTransform.GetComponent<SP_PetController>());
		Start(m.Button_Start_Minigame);
		Assert.True(gui.window[0].activeSelf);
		Assert.Equal("-1", gui.label[1].text);

		GameObject first = NextTomato();
		float z = first.transform.position.z;
		World.Frames(3);
		Assert.True(first.transform.position.z > z);
		Assert.Equal(6f, first.GetComponent<Minigame_0_Tomato>().tomatoSpeed);

		// Ten dodged tomatoes give 1 each, from the eleventh 2 each.
		GameObject despawn = World.Find<Minigame_0_Despawn>().gameObject;
		for (int i = 0; i < 12; i++) Engine.Trigger(NextTomato(), despawn, true);
		Assert.Equal("14", gui.label[2].text);

		GameObject catcher = World.Find<Minigame_0_TomatoCatcher>().gameObject;
		Assert.Same(m.playerTransform, catcher.transform.parent);
		Engine.Trigger(NextTomato(), catcher, true);
		Assert.True(gui.window[5].activeSelf);
		Assert.Equal("14", gui.label[3].text);
		AssertPaid(14, 0, 14, 7f);
		World.Frames();
		int shot = Count<Minigame_0_Tomato>();
		World.Run(3f);
		Assert.Equal(shot, Count<Minigame_0_Tomato>());
	}

	[Fact]
	public void Minigame1_JumpsTheArrowScoresItsSpeedUpsAndAHitEndsThePaidRun()
	{
		Play(1);
		var m = World.Find<Minigame_1_Manager>();
		var gui = World.Find<Minigame_1_GUI_Manager>();
		var arrow = World.Find<Minigame_1_Arrow>();
		GameObject mark = GameObject.Find("arrowSpeedIncrease"), petCollider = World.Find<Minigame_1_PetCollider>().gameObject;
		Engine.Tap(Vector2.zero);
		World.Frames();
		Assert.False(m.playerTransform.GetComponent<Animator>().GetBool("Jumping"));
		Start(m.Button_Start_Minigame);
		float angle = arrow.transform.eulerAngles.y;
		World.Frames(3);
		Assert.NotEqual(angle, arrow.transform.eulerAngles.y);

		Engine.Trigger(arrow.gameObject, mark, true);
		Assert.Equal("5", gui.label[2].text);
		Assert.Equal(80f, arrow.arrowSpeed);
		Engine.Tap(Vector2.zero);
		World.Frames();
		Assert.True(m.playerTransform.GetComponent<Animator>().GetBool("Jumping"));
		World.Run(1f);
		Assert.False(petCollider.GetComponent<Collider>().enabled);
		Engine.Trigger(arrow.gameObject, mark, true);
		World.Run(0.7f);
		Assert.True(petCollider.GetComponent<Collider>().enabled);
		Assert.False(m.playerTransform.GetComponent<Animator>().GetBool("Jumping"));

		Engine.Trigger(arrow.gameObject, petCollider, true);
		Assert.True(gui.window[5].activeSelf);
		Assert.False(arrow.isGameStarted);
		Assert.Equal("10", gui.label[3].text);
		AssertPaid(10, 1, 10, 5f);
	}

	[Fact]
	public void Minigame2_TouchHalvesSteerTheWalkAndAnObstacleEndsItPayingTheDistance()
	{
		Play(2);
		var m = World.Find<Minigame_2_Manager>();
		var gui = World.Find<Minigame_2_GUI_Manager>();
		Transform pet = m.playerTransform;
		Assert.Equal(27, Engine.objects.Count(o => o.name.StartsWith("Obstacle_") && o.name.EndsWith("(Clone)")));
		Start(m.Button_Start_Minigame);

		Engine.Hold(new Vector2(1000, 300));
		World.Run(1f);
		Assert.True(pet.eulerAngles.y > 20 && pet.eulerAngles.y <= 60);
		Engine.Hold(new Vector2(100, 300));
		World.Run(1.5f);
		Assert.True(pet.eulerAngles.y > 300);
		Engine.Hold(null);
		World.Run(5f);
		Assert.True(Camera.main.transform.position.z > pet.position.z - 3.5f);

		int distance = int.Parse(gui.label[2].text);
		Assert.True(distance >= 4);
		GameObject block = Engine.objects.First(o => o.tag == "Obstacle");
		Engine.Trigger(World.Find<Minigame_2_PetCollider>().gameObject, block, true);
		Assert.True(gui.window[5].activeSelf);
		AssertPaid(distance, 2, distance, distance / 2);
		float z = pet.position.z;
		World.Run(1f);
		Assert.Equal(z, pet.position.z);
	}

	[Fact]
	public void Minigame3_GradedTapsRaceFourBotsAndTheFinishPays75Less15PerBotAhead()
	{
		Play(3);
		var m = World.Find<Minigame_3_Manager>();
		var gui = World.Find<Minigame_3_GUI_Manager>();
		Assert.All(m.playerBot, b => Assert.Equal("Untagged", b.gameObject.tag));
		GameObject finish = World.Find<Minigame_3_Finish>().gameObject;
		Start(m.Button_Start_Minigame);
		var pet = m.playerTransform.GetComponent<Minigame_3_Pet_Controller>();

		// A tap near an end of the slider is a poor grade, one in the middle band full speed.
		gui.slider.value = 10;
		Engine.Tap(Vector2.zero);
		World.Frames();
		Assert.InRange(pet.m_Speed, 0.95f, 1f);
		Assert.True(gui.slider.value < 2);

		var racers = m.playerBot.Append(pet.transform).ToList();
		int ahead = 0;
		for (int frame = 0; frame < 3000 && racers.Contains(pet.transform); frame++)
		{
			if (gui.slider.value >= 46 && gui.slider.value <= 54) Engine.Tap(Vector2.zero);
			World.Frames();
			foreach (Transform r in racers.Where(r => r.position.z >= 40).ToList())
			{
				racers.Remove(r);
				Engine.Trigger(r.gameObject, finish, true);
				if (r != pet.transform) ahead++;
			}
		}
		int reward = 75 - 15 * ahead;
		Assert.True(gui.window[5].activeSelf);
		Assert.Equal(reward.ToString(), gui.label[3].text);
		AssertPaid(reward, 3, reward, reward / 2);
		float z = pet.transform.position.z;
		World.Run(1f);
		Assert.Equal(z, pet.transform.position.z);
	}

	[Fact]
	public void Minigame4_TapJumpsAndTheFinishPaysTheDistanceRun()
	{
		Play(4);
		var m = World.Find<Minigame_4_Manager>();
		var gui = World.Find<Minigame_4_GUI_Manager>();
		Transform pet = m.playerTransform;
		Start(m.Button_Start_Minigame);
		World.Run(1f);
		Assert.InRange(pet.position.z, 5f, 6.5f);

		Engine.Tap(Vector2.zero);
		World.Frames();
		Assert.True(pet.GetComponent<Animator>().GetBool("Jumping"));
		World.Run(1.1f);
		Assert.True(pet.position.y > 0.3f);
		World.Run(0.6f);
		Assert.False(pet.GetComponent<Animator>().GetBool("Jumping"));

		GameObject finish = World.Find<Minigame_4_Finish>().gameObject;
		while (pet.position.z < 100) World.Frames();
		int distance = int.Parse(gui.label[2].text);
		Assert.InRange(distance, 98, 100);
		Engine.Trigger(pet.gameObject, finish, true);
		Assert.True(gui.window[5].activeSelf);
		AssertPaid(distance, 4, distance, distance / 2);
		Assert.False(pet.GetComponent<Animator>().GetBool("Moving"));
	}

	[Fact]
	public void Minigame5_PushedBallsInTheHoleAddScoreAndTimeAndTheTimerEndsWithThePetStopped()
	{
		Play(5);
		var m = World.Find<Minigame_5_Manager>();
		var gui = World.Find<Minigame_5_GUI_Manager>();
		Transform pet = m.playerTransform;
		GameObject hole = World.Find<Minigame_5_Hole>().gameObject;
		Start(m.Button_Start_Minigame);
		Assert.Equal("60", gui.label[17].text);
		try
		{
			TCKInput.SetAxis("Joystick0", 0, 1);
			World.Run(0.5f);
			Assert.True(pet.position.z > 0.5f);
			GameObject ball = GameObject.FindGameObjectWithTag("Ball");
			Engine.ControllerHit(pet.gameObject, ball, Vector3.forward);
			Assert.Equal(new Vector3(0, 0, 2), ball.GetComponent<Rigidbody>().velocity);

			Engine.Trigger(ball, hole, true);
			Assert.Equal("10", gui.label[2].text);
			Assert.Equal(65, m.timer);
			World.Frames(2);
			Assert.False(ball);
			Assert.NotNull(GameObject.FindGameObjectWithTag("Ball"));

			// The stick stays held through the end: the pet must stop all the same.
			World.Run(40f);
			Assert.True(gui.window[5].activeSelf);
			Assert.Equal("10", gui.label[3].text);
			AssertPaid(10, 5, 10, 5f);
			Assert.False(World.Logged("StopWalking has no receiver"));
			Assert.False(pet.GetComponent<Animator>().GetBool("Moving"));
			Vector3 at = pet.position;
			World.Run(1f);
			Assert.Equal(at, pet.position);
		}
		finally { TCKInput.SetAxis("Joystick0", 0, 0); }
	}

	[Fact]
	public void ExpIsHalfTheScoreRaisedToOneAndCappedAtAThousand()
	{
		Play(0);
		var m0 = World.Find<Minigame_0_Manager>();
		Start(m0.Button_Start_Minigame);
		Engine.Trigger(NextTomato(), World.Find<Minigame_0_Despawn>().gameObject, true);
		Engine.Trigger(NextTomato(), World.Find<Minigame_0_TomatoCatcher>().gameObject, true);
		AssertPaid(1, 0, 1, 1f);

		// 201 balls score 2010; going home pays the unfinished run, capped at 1000 exp, which
		// levels the pet from 1 to 4 (thresholds 100, 230, 529).
		Load(5);
		var m5 = World.Find<Minigame_5_Manager>();
		Start(m5.Button_Start_Minigame);
		GameObject hole = World.Find<Minigame_5_Hole>().gameObject;
		for (int i = 0; i < 201; i++)
		{
			Engine.Trigger(Ball(), hole, true);
		}
		m5.Button_Go_Home_Ask();
		m5.Button_Go_Home_Yes();
		Assert.Equal(2011, (int)PetData.petGems);
		Assert.Equal(2010, Saved("Minigame5Score"));
		Assert.Equal(4, Saved("Pet0Level"));
		Assert.Equal(1001f - 100 - 230 - 529, Exp);
		Assert.True(World.Find<Minigame_5_GUI_Manager>().window[7].activeSelf);
		World.Frames(3);
		Assert.Equal("02_MiniTown", World.Scene);
	}

	[Fact]
	public void RestartPaysAnUnfinishedRunOnceAndTheRaceOnlyAtTheFinish()
	{
		Play(1);
		var m = World.Find<Minigame_1_Manager>();
		Start(m.Button_Start_Minigame);
		Engine.Trigger(World.Find<Minigame_1_Arrow>().gameObject, GameObject.Find("arrowSpeedIncrease"), true);
		m.Button_Restart();
		AssertPaid(5, 1, 5, 2f);
		Assert.True(World.Find<Minigame_1_GUI_Manager>().window[7].activeSelf);
		World.Frames(14);
		var again = World.Find<Minigame_1_Manager>();
		Assert.NotSame(m, again);
		Assert.True(World.Find<Minigame_1_GUI_Manager>().window[2].activeSelf);

		// A run that ended has been paid: restarting pays nothing more.
		Start(again.Button_Start_Minigame);
		var arrow = World.Find<Minigame_1_Arrow>().gameObject;
		Engine.Trigger(arrow, GameObject.Find("arrowSpeedIncrease"), true);
		Engine.Trigger(arrow, World.Find<Minigame_1_PetCollider>().gameObject, true);
		AssertPaid(10, 1, 10, 4f);
		again.Button_Restart();
		World.Frames(14);
		AssertPaid(10, 1, 10, 4f);

		Load(3);
		var m3 = World.Find<Minigame_3_Manager>();
		Start(m3.Button_Start_Minigame);
		World.Run(3f);
		Assert.True(m3.playerTransform.position.z > 5);
		m3.Button_Restart();
		World.Frames(3);
		Assert.Equal(10, (int)PetData.petGems);
		Assert.Equal(0, Saved("Minigame3Score"));
		Assert.NotSame(m3, World.Find<Minigame_3_Manager>());
	}

	[Fact]
	public void PauseFreezesTheGameContinueRestoresItsSpeedAndEscapeClosesTheHomePrompt()
	{
		Play(2);
		var m = World.Find<Minigame_2_Manager>();
		var gui = World.Find<Minigame_2_GUI_Manager>();
		Start(m.Button_Start_Minigame);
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
		Assert.Equal(0, (int)PetData.petGems);
	}
}
