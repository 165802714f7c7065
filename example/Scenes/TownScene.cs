// Scene 2: the offline town: the spawn point and town manager, the HUD, the camera, the shops with
// their preview pet, the quest giver, the daily gems, the Cyber Dog, ambient pets and sellers, and
// the town's triggers.
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.ImageEffects;

public static class TownScene
{
	public const string Name = "02_MiniTown";

	public static void Register() => Engine.RegisterScene(Name, 2, Build);

	static void Build()
	{
		// Only the camera's starting position, (-2, 8, 126.5), is set here; the manager and the
		// three image effects are added to the same camera object.
		Builder.MainCamera(typeof(MiniTown_Camera_Manager), typeof(SetEffectsScript), typeof(Antialiasing), typeof(BloomOptimized))
			.transform.position = new Vector3(-2f, 8f, 126.5f);
		Builder.Obj("SP_SpawnManager", typeof(SP_SpawnManager), typeof(MiniTownManager));
		// The tag lets other code reach the GUI through
		// GameObject.FindGameObjectWithTag("GuiManager"), which matches active objects only.
		Builder.Obj("GUI", typeof(MiniTownGUI)).tag = "GuiManager";
		Builder.Obj("DayNightManager", typeof(DayNightManager));

		// Shops; their prices, requirements and preview pet are set by TownShops.Setup.
		var fashion = Builder.Add<MiniTownFashionShopManager>("FashionShop");
		var vip = Builder.Add<MiniTownVIPStoreManager>("VIPStore");
		Builder.Obj("BarberShop", typeof(MiniTownBarberShopManager));
		// Builder.Obj returns a GameObject, so Find fetches the barber shop component. Reflection
		// then gives each public array field that is still null a zero-length array of its element
		// type: a null int[] field, for example, becomes new int[0]. Arrays that are already set
		// are left alone.
		foreach (Component shop in new Component[] { fashion, vip, Builder.Find<MiniTownBarberShopManager>() })
			foreach (var f in shop.GetType().GetFields())
				if (f.FieldType.IsArray && f.GetValue(shop) == null) f.SetValue(shop, Array.CreateInstance(f.FieldType.GetElementType(), 0));

		// Quest giver 0 with its sign.
		var giver = Prefabs.Model("QuestGiver", "Cat", typeof(DailyQuestGiver)).GetComponent<DailyQuestGiver>();
		Place(giver.gameObject, 6f, 0f, 128f);
		giver.questGiver_ID = 0;
		giver.questGiver_TextMesh = Builder.Add<TextMesh>("QuestGiverSign");
		// Parenting with worldPositionStays false keeps the sign's local offset, so the sign moves
		// with the giver.
		giver.questGiver_TextMesh.transform.SetParent(giver.transform, false);

		// Five gems sit in a row at y 0.5 and z 118, 5 apart: i = 0..4 gives x = -10, -5, 0, 5 and
		// 10.
		for (int i = 0; i < 5; i++) Place(Builder.Obj("Gem_" + i, typeof(Gem)), -10f + 5f * i, 0.5f, 118f);

		Place(Prefabs.Model("Dog_Cyber", "Dog", typeof(Animator), typeof(NavMeshAgent), typeof(Dog_Cyber)), 0f, 0f, 78f);
		// Each ambient pet gets the same race string as the model name it was built from.
		Place(Prefabs.Model("RandomPet_Cat", "Cat", typeof(Animator), typeof(NavMeshAgent), typeof(RandomPet)), -20f, 0f, 115f).GetComponent<RandomPet>().petRace = "Cat";
		Place(Prefabs.Model("RandomPet_Dog", "Dog", typeof(Animator), typeof(NavMeshAgent), typeof(RandomPet)), 20f, 0f, 18f).GetComponent<RandomPet>().petRace = "Dog";
		Place(Prefabs.Model("Seller_Fashion", "Cat", typeof(Seller_Randomizer)), 18f, 0f, 142f).GetComponent<Seller_Randomizer>().fur = 2;
		Place(Prefabs.Model("Seller_ExpStore", "Cat", typeof(Seller_Randomizer)), -18f, 0f, 142f).GetComponent<Seller_Randomizer>().fur = 5;

		// Triggers, each where its building's door is.
		Place(Builder.Obj("FashionShopTrigger", typeof(MiniTownFashionShopTrigger)), 20f, 0f, 136f);
		Place(Builder.Obj("VIPStoreTrigger", typeof(MiniTownVIPStoreTrigger)), 30f, 0f, 136f);
		Place(Builder.Obj("BarberShopTrigger", typeof(MiniTownBarberShopTrigger)), 30f, 0f, 118f);
		Place(Builder.Obj("ExpStoreTrigger", typeof(MiniTownExpStoreTrigger)), -18f, 0f, 136f);
		Place(Builder.Obj("GemsStoreTrigger", typeof(MiniTownGemsStoreTrigger)), -30f, 0f, 136f);
		Place(Builder.Obj("MinigamesTrigger", typeof(MiniTownMinigamesTrigger)), -30f, 0f, 118f);
		Place(Builder.Obj("MyHomeEntranceTrigger", typeof(MiniTownMyHomeEntranceTrigger)), 0f, 0f, 18f);
		Place(Builder.Obj("MyHomeExitTrigger", typeof(MiniTownMyHomeExitTrigger)), 90f, 0f, 124f);
		Place(Builder.Obj("OnLineTownPortalTrigger", typeof(MiniTownOnLineTownPortalTrigger)), 0f, 0f, -40f);
		Place(Builder.Obj("BasinTrigger", typeof(MiniTown_Basin_Trigger)), 86f, 0f, 132f);
		Place(Builder.Obj("BedTrigger", typeof(MiniTown_Bed_Trigger)), 94f, 0f, 132f);
		Place(Builder.Obj("ToiletTrigger", typeof(MiniTown_Toilet_Trigger)), 86f, 0f, 124f);
		// This is the only trigger below ground level: it sits at y -20, 20 units under the
		// others.
		Place(Builder.Obj("FallingRespawnTrigger", typeof(Falling_Respawn_Trigger_OffLine)), 0f, -20f, 60f);

		Builder.FillAll();
		// Setup runs after FillAll and after the array loop above, so every shop array field it
		// reads is non-null.
		TownShops.Setup();
		// The Cyber Dog catch message waits hidden until the dog is caught.
		Builder.Find<MiniTownGUI>().label[77].gameObject.SetActive(false);
	}

	/// <summary>
	/// Sets a world position, not a local one, and returns the same GameObject, so a GetComponent
	/// call can follow in the same statement, as it does for the pets and sellers.
	/// </summary>
	static GameObject Place(GameObject go, float x, float y, float z)
	{
		go.transform.position = new Vector3(x, y, z);
		return go;
	}
}
