// Scenes 3 and 4: the online town, with PVP and without. The pet spawns at the town start
// (-2, 2, 130), a dead pet of the PVP town at the graveyard (-200, 2, 120); the slides start at
// (-16.7, 9.55, 87) and (-31.5, 15.75, 103.5), the apartment's inside is at (150, 0.2, 94).
using UnityEngine;
using UnityEngine.UI;

public static class OnlineScenes
{
	public const string Pvp = "03_MiniTown_OnLine", NoPvp = "03_MiniTown_OnLine_No_PVP";

	public static void Register()
	{
		Engine.RegisterScene(Pvp, 3, () => Build(true));
		Engine.RegisterScene(NoPvp, 4, () => Build(false));
	}

	static void Build(bool pvp)
	{
		GameObject cam = Builder.MainCamera(typeof(MultiplayerCamera_Manager));
		cam.transform.position = new Vector3(-2f, 8f, 126.5f);
		var dead = Builder.Add<SpriteRenderer>("DeadEffect");
		dead.enabled = false;
		dead.transform.SetParent(cam.transform, false);
		cam.GetComponent<MultiplayerCamera_Manager>().deadEffect = dead;

		GameObject online = Builder.Obj("OnLine", pvp ? typeof(MiniTownOnLine_Connect) : typeof(MiniTownOnLine_Connect_No_PVP),
			typeof(MiniTownOnLine_UI), typeof(PhotonView), typeof(MiniTownOnLine_Manager), typeof(MiniTownOnLine_Spawner));
		online.GetComponent<MiniTownOnLine_Manager>().messages = new System.Collections.Generic.List<string>();
		var ui = online.GetComponent<MiniTownOnLine_UI>();
		// Town signs, and the cooldown overlays of the four commands, the chat and the attack (cdFX)
		// and of the emotions.
		ui.parkTextMesh = new[] { Sign("Park_Sign_0", 20f, 150f), Sign("Park_Sign_1", 25f, 110f) };
		ui.slideTextMesh = Sign("Slide_Sign", -18f, 88f);
		ui.offLineTownTextMesh = Sign("OffLineTown_Sign", 10f, 142f);
		ui.appartmentEntrance = new[] { Sign("Apartment_Entrance_Sign", -11f, 91f) };
		ui.appartmentExit = new[] { Sign("Apartment_Exit_Sign", 150f, 91f) };
		ui.cdFX = Images("cdFX", 6);
		ui.emotionsCDFX = Images("emotionsCDFX", 6);

		Trigger<MiniTownOnLine_Slide_Trigger>("Slide_Trigger", -20f, 0.5f, 87f);
		Trigger<MiniTownOnLine_Slide_Trigger_2>("Slide_Trigger_2", -31.5f, 0.5f, 100f);
		// Each checkpoint lies where the one before sends the pet; the last sends it to the finish.
		Transform finish = Trigger<MiniTownOnLine_Slide_Finish>("Slide_Finish", -4f, 0.5f, 87f).transform;
		Transform cp2 = Checkpoint("Slide_Checkpoint_2", -9f, 4f, 87f, finish);
		Checkpoint("Slide_Checkpoint_1", -15.5f, 7.5f, 87f, cp2);
		Transform finish2 = Trigger<MiniTownOnLine_Slide_Finish>("Slide_2_Finish", -20f, 0.5f, 103.5f).transform;
		Transform cp22 = Checkpoint("Slide_2_Checkpoint_2", -26f, 8f, 103.5f, finish2);
		Checkpoint("Slide_2_Checkpoint_1", -31.5f, 15.75f, 103.5f, cp22);
		Trigger<MiniTownOnLine_Jumper>("Jumper", 5f, 0f, 120f);
		Trigger<MiniTownApartmentEntranceTrigger>("Apartment_Entrance", -11f, 0.5f, 92f);
		Trigger<MiniTownApartmentExitTrigger>("Apartment_Exit", 150f, 0.2f, 92f);
		Trigger<MiniTownOffLineTownPortalTrigger>("OffLineTown_Portal", 10f, 0.5f, 140f);
		Trigger<Falling_Respawn_Trigger>("Falling_Respawn_Trigger", 0f, -20f, 120f).GetComponent<Collider>().size = new Vector3(400f, 1f, 400f);
		if (pvp)
		{
			Trigger<Graveyard_Area_Trigger>("Graveyard_Area", -200f, 0.5f, 120f).GetComponent<Collider>().size = new Vector3(30f, 4f, 30f);
			Trigger<Graveyard_Falling_Respawn_Trigger>("Graveyard_Falling_Respawn_Trigger", -200f, -20f, 120f).GetComponent<Collider>().size = new Vector3(100f, 1f, 100f);
			Trigger<Safe_Area_Trigger>("Safe_Area", 20f, 0.5f, 150f).GetComponent<Collider>().size = new Vector3(20f, 4f, 20f);
		}
		Builder.FillAll();
		var manager = ui.GetComponent<MiniTownOnLine_Manager>();
		manager.timeForSun = 480f; manager.timeForRain = 120f;
	}

	static TextMesh Sign(string name, float x, float z)
	{
		var t = Builder.Add<TextMesh>(name);
		t.transform.position = new Vector3(x, 3f, z);
		return t;
	}

	static Image[] Images(string name, int n)
	{
		var a = new Image[n];
		for (int i = 0; i < n; i++) a[i] = Builder.Add<Image>(name + "_" + i);
		return a;
	}

	/// <summary>A trigger volume (a trigger collider, so attacks' rays pass through) with its script.</summary>
	static T Trigger<T>(string name, float x, float y, float z) where T : MonoBehaviour
	{
		GameObject go = Builder.Obj(name, typeof(Collider), typeof(T));
		go.transform.position = new Vector3(x, y, z);
		Collider c = go.GetComponent<Collider>();
		c.isTrigger = true;
		c.size = new Vector3(2f, 2f, 2f);
		return go.GetComponent<T>();
	}

	static Transform Checkpoint(string name, float x, float y, float z, Transform next)
	{
		var cp = Trigger<MiniTownOnLine_Slide_Checkpoint>(name, x, y, z);
		cp.nextCheckPointCoordinates = next;
		return cp.transform;
	}
}
