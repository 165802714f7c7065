// Scenes 5 to 10: the six minigames. Each has its Manager, GUI_Manager and Spawner, the camera
// controller on the Main Camera (minigames 2 to 5), the trigger objects its scripts meet (tomato
// catcher and despawn, arrow, pet colliders, finish lines, obstacles, road edges, hole), the floor
// where a pet or a ball must land (minigames 4 and 5) and, as prefabs, what it instantiates
// (tomato, splash, obstacles, ball, sparks). Positions are plain numbers.
using System;
using UnityEngine;

public static class MinigameScenes
{
	public static void Register()
	{
		for (int i = 0; i < 6; i++)
		{
			int n = i;
			Engine.RegisterScene("04_Minigame_" + n, 5 + n, () => Build(n));
		}
		Engine.RegisterPrefab("Minigames/Tomato", Tomato);
		Engine.RegisterPrefab("Minigames/Tomato_Splash", () => Effect("Tomato_Splash"));
		Engine.RegisterPrefab("Minigames/Sparks", () => Effect("Sparks"));
		Engine.RegisterPrefab("Minigames/Ball", Ball);
		for (int i = 0; i < 13; i++)
		{
			int k = i;
			Engine.RegisterPrefab("Minigames/Obstacle_" + k, () => Obstacle(k));
		}
	}

	static void Build(int n)
	{
		Type[] camera = n >= 2 ? new[] { Builder.ScriptType("Minigame_" + n + "_Camera_Controller") } : new Type[0];
		Builder.MainCamera(camera).transform.position = new Vector3(0, 3, -3.2f);
		foreach (string part in new[] { "Manager", "GUI_Manager", "Spawner" })
			Builder.Obj("Minigame_" + n + "_" + part, Builder.ScriptType("Minigame_" + n + "_" + part));
		switch (n)
		{
			case 0: Minigame0(); break;
			case 1: Minigame1(); break;
			case 2: Minigame2(); break;
			case 3: Minigame3(); break;
			case 4: Minigame4(); break;
			case 5: Minigame5(); break;
		}
		Builder.FillAll();
		// Windows: 0 play, 1 countdown, 2 start, 3 pause button, 4 pause, 5 result, 6 home prompt,
		// 7 loading. The scene opens on the start window with the pause button.
		Component gui = Builder.Find(Builder.ScriptType("Minigame_" + n + "_GUI_Manager"));
		var window = (GameObject[])gui.GetType().GetField("window").GetValue(gui);
		for (int i = 0; i < 8; i++) window[i].SetActive(i == 2 || i == 3);
	}

	/// <summary>Tomatoes fly from z -11 toward +z at the pet (z -5); the catcher rides on the pet,
	/// the despawn wall behind it takes the dodged ones.</summary>
	static void Minigame0()
	{
		GameObject splash = Prefab("Minigames/Tomato_Splash");
		Builder.Find<Minigame_0_Manager>().tomato = Prefab("Minigames/Tomato");
		var catcher = Trigger<Minigame_0_TomatoCatcher>("TomatoCatcher", new Vector3(0, 1, -5), new Vector3(0.8f, 1, 0.8f));
		catcher.tomatoSplashPrefab = splash;
		Builder.Find<Minigame_0_Spawner>().tomatoCatcher = catcher.transform;
		Trigger<Minigame_0_Despawn>("Despawn", new Vector3(0, 0.4f, -2), new Vector3(10, 2, 1)).tomatoSplashPrefab = splash;
	}

	/// <summary>The arrow turns about the origin from heading 45, sweeping over the speed-up mark
	/// at heading 90 and 270, then the pet at x 4.7 (heading 0 and 180).</summary>
	static void Minigame1()
	{
		Trigger<Minigame_1_Arrow>("Arrow", Vector3.zero, new Vector3(10, 0.3f, 0.3f)).transform.rotation = Quaternion.Euler(0, 45, 0);
		Builder.Obj("arrowSpeedIncrease", typeof(Collider)).transform.position = new Vector3(0, 0.12f, -4.7f);
		Builder.Find<Minigame_1_Spawner>().petCollider = Trigger<Minigame_1_PetCollider>("PetCollider", new Vector3(4.7f, 0.12f, 0), new Vector3(0.6f, 0.8f, 0.6f)).transform;
	}

	/// <summary>The manager lays the obstacles along z; the collider rides on the pet; the road's
	/// edges at x ±2.25 end the run as an obstacle does.</summary>
	static void Minigame2()
	{
		foreach (int side in new[] { -1, 1 }) Solid("RoadEdge", new Vector3(side * 2.75f, 0.5f, 110), new Vector3(1, 2, 240)).tag = "Obstacle";
		var obstacles = new Transform[13];
		for (int k = 0; k < 13; k++) obstacles[k] = Prefab("Minigames/Obstacle_" + k).transform;
		Builder.Find<Minigame_2_Manager>().obstaclesArray = obstacles;
		Builder.Find<Minigame_2_Spawner>().petCollider = Trigger<Minigame_2_PetCollider>("PetCollider", Vector3.zero, new Vector3(0.6f, 0.8f, 0.6f)).transform;
	}

	/// <summary>Five lanes from x -3 to 3 run to the finish line at z 40.</summary>
	static void Minigame3()
	{
		Builder.Find<Minigame_3_Manager>().playerBot = new Transform[4];
		Builder.Find<Minigame_3_Spawner>().botPlayer = new GameObject[4];
		Trigger<Minigame_3_Finish>("Finish", new Vector3(0, 0, 40), new Vector3(10, 2, 0.5f));
	}

	/// <summary>The pet runs up lane x -2.5 from z 1.5 on a floor (top at y -0.5, under the pet's
	/// feet) past a low obstacle every 12 units to the finish at z 100.</summary>
	static void Minigame4()
	{
		Solid("Floor", new Vector3(-2.5f, -1, 50), new Vector3(4, 1, 120));
		Builder.Find<Minigame_4_Spawner>().petColl = Trigger<Minigame_4_PetCollider>("PetCollider", new Vector3(-2.5f, 0, 1.5f), new Vector3(0.6f, 0.8f, 0.6f)).GetComponent<Collider>();
		for (int z = 12; z < 100; z += 12) Solid("Obstacle", new Vector3(-2.5f, -0.3f, z), new Vector3(1, 0.4f, 0.2f)).tag = "Obstacle";
		Trigger<Minigame_4_Finish>("Finish", new Vector3(0, 0, 100), new Vector3(10, 2, 0.5f));
	}

	/// <summary>Balls drop at one of four spots of the yard's floor (top at y -0.5, under the pet's
	/// feet) and are pushed into the hole at z 6.</summary>
	static void Minigame5()
	{
		Solid("Floor", new Vector3(0, -1, 0), new Vector3(16, 1, 16));
		var manager = Builder.Find<Minigame_5_Manager>();
		manager.ball = Prefab("Minigames/Ball");
		manager.sparks = Prefab("Minigames/Sparks");
		manager.spawnPos = new[] { new Vector3(-4, 1, 4), new Vector3(4, 1, 4), new Vector3(-4, 1, -4), new Vector3(4, 1, -4) };
		Trigger<Minigame_5_Hole>("Hole", new Vector3(0, 0, 6), new Vector3(1.5f, 1, 1.5f)).sparks = manager.sparks;
	}

	static T Trigger<T>(string name, Vector3 position, Vector3 size) where T : Component
	{
		var c = Builder.Add<T>(name);
		Collider box = c.gameObject.AddComponent<Collider>();
		box.isTrigger = true;
		box.size = size;
		c.transform.position = position;
		return c;
	}

	static GameObject Solid(string name, Vector3 position, Vector3 size)
	{
		GameObject go = Builder.Obj(name, typeof(Collider));
		go.GetComponent<Collider>().size = size;
		go.transform.position = position;
		return go;
	}

	static GameObject Prefab(string path) => (GameObject)Resources.Load(path);

	static GameObject Tomato()
	{
		GameObject tomato = Builder.Obj("Tomato", typeof(Minigame_0_Tomato), typeof(Collider), typeof(Rigidbody));
		tomato.GetComponent<Rigidbody>().isKinematic = true;
		Transform shadow = new GameObject("BlobShadow").transform;
		shadow.SetParent(tomato.transform, false);
		tomato.GetComponent<Minigame_0_Tomato>().blobShadow = shadow;
		return tomato;
	}

	static GameObject Effect(string name)
	{
		GameObject effect = Builder.Obj(name, typeof(ParticleSystem), typeof(AutoDestroy));
		effect.GetComponent<AutoDestroy>().destroyTime = 1f;
		return effect;
	}

	static GameObject Ball()
	{
		GameObject ball = Builder.Obj("Ball", typeof(Collider), typeof(Rigidbody));
		ball.tag = "Ball";
		return ball;
	}

	/// <summary>Obstacle k is a block across part of the path, its centre from x -1.5 to 1.5.</summary>
	static GameObject Obstacle(int k)
	{
		GameObject obstacle = new GameObject("Obstacle_" + k);
		GameObject block = Builder.Obj("Block", typeof(Collider));
		block.tag = "Obstacle";
		block.GetComponent<Collider>().size = new Vector3(1, 1, 0.4f);
		block.transform.SetParent(obstacle.transform, false);
		block.transform.localPosition = new Vector3((k - 6) * 0.25f, 0.5f, 0);
		return obstacle;
	}
}
