// Starts each test from a fresh engine and empty prefs, with the example host's scenes.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
	static bool registered;
	public const float Frame = 1f / 30f;

	/// <summary>A fresh world: no objects, empty prefs, a new Photon cloud and store.</summary>
	public static void Reset()
	{
		if (!registered) { Scenes.RegisterAll(); registered = true; }
		Engine.Reset();
		PhotonNetwork.Reset();
		AndroidInAppPurchaseManager.Reset();
		AndroidDialog.open = null;
		InAppBillingManager.isStarterPackWasShown = false;
		TouchControlsKit.TCKInput.SetAxis("Joystick0", 0f, 0f);
		UnityEngine.Advertisements.Advertisement.result = UnityEngine.Advertisements.ShowResult.Finished;
		UnityEngine.Random.InitState(1);
		// The version check asks this machine only: a closed port unless a test serves the number.
		if (System.Environment.GetEnvironmentVariable("WWW_HOST") == null) System.Environment.SetEnvironmentVariable("WWW_HOST", "127.0.0.1:1");
	}

	/// <summary>Starts the game at scene 0 and runs until the main menu is up.</summary>
	public static void Boot()
	{
		Reset();
		Engine.LoadNow(IntroScene.Name);
		Run(3f);
	}

	/// <summary>Boots to the main menu, makes a cat in slot 0 as the creation screen does, and
	/// chooses it to play.</summary>
	public static void BootWithCat(string name, int fur)
	{
		Boot();
		var creation = Find<PetCreation>();
		creation.petGender = 0; creation.petRace = "Cat"; creation.petFurColour = fur; creation.petName = name;
		creation.CreateNewPet(0);
		PetData.petToPlay = 0;
	}

	public static void Run(float seconds) => Engine.Run(seconds, Frame);

	public static void Frames(int n = 1) { for (int i = 0; i < n; i++) Engine.Step(Frame); }

	public static T Find<T>() where T : Component => Builder.Find<T>();

	public static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

	public static bool Logged(string part) => Engine.log.Any(l => l.Contains(part));
}
