// Scene 1: the main menu with its pet slots, creation, store and settings windows.
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public static class MenuScene
{
	public const string Name = "01_MainMenu";

	public static void Register() => Engine.RegisterScene(Name, 1, Build);

	static void Build()
	{
		Builder.MainCamera(typeof(SetEffectsScript), typeof(Antialiasing), typeof(BloomOptimized));
		Builder.Obj("MainMenu", typeof(MainMenu));
		Builder.Obj("PetCreation", typeof(PetCreation));
		GameObject gui = Builder.Obj("GUI", typeof(MainMenuGUIManager));
		gui.tag = "GuiManager";
		Builder.FillAll();

		var g = gui.GetComponent<MainMenuGUIManager>();
		// Window 0 is the slot list. The creation window 1 holds its pages: gender 8 (its first
		// page, open), race 9, cat fur 10, dog fur 11 and name 12 with the name field.
		for (int i = 8; i <= 12; i++) g.menuWindow[i].transform.SetParent(g.menuWindow[1].transform, false);
		g.menuWindow[8].SetActive(true);
		g.nameInputField.transform.SetParent(g.menuWindow[12].transform, false);
		// The loading window 7 holds the bar, empty until a load starts.
		g.loadingBar.transform.SetParent(g.menuWindow[7].transform, false);
		g.loadingBar.fillAmount = 0f;
		// Back (0) shows only inside creation or settings, Delete (3) only with a pet picked.
		g.buttons[0].SetActive(false);
		g.buttons[3].SetActive(false);
	}
}
