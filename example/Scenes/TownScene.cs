// Scene 2: the offline town.
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public static class TownScene
{
	public const string Name = "02_MiniTown";

	public static void Register() => Engine.RegisterScene(Name, 2, Build);

	static void Build()
	{
		Builder.MainCamera(typeof(MiniTown_Camera_Manager), typeof(SetEffectsScript), typeof(Antialiasing), typeof(BloomOptimized));
		Builder.Obj("SP_SpawnManager", typeof(SP_SpawnManager), typeof(MiniTownManager));
		Builder.Obj("GUI", typeof(MiniTownGUI)).tag = "GuiManager";
		Builder.Obj("FashionShop", typeof(MiniTownFashionShopManager));
		Builder.Obj("VIPStore", typeof(MiniTownVIPStoreManager));
		Builder.Obj("BarberShop", typeof(MiniTownBarberShopManager));
		Builder.FillAll();
		TownShops.Setup();
	}
}
