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
		Builder.Obj("GUI", typeof(MainMenuGUIManager)).tag = "GuiManager";
		Builder.FillAll();
	}
}
