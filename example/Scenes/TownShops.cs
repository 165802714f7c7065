// The town's fashion shop, VIP store and barber as the scene file sets them: plain prices, level
// and VIP requirements, a few items a section, the preview pet on its stand, and the shop triggers
// where the town has none yet.
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public static class TownShops
{
	static readonly string[] fashionItems = { "Hat", "Glasses", "Wings", "Trail", "Cloth", "Collar", "Socks" };

	public static void Setup()
	{
		GameObject dummy = Dummy();
		Transform stand = new GameObject("PetDummyPos").transform;
		stand.position = new Vector3(20f, 0f, 140f);
		stand.rotation = Quaternion.Euler(0f, 180f, 0f);

		// Each section: item 0 wears nothing, free and owned; items 1 to 3 for sale.
		var shop = Builder.Find<MiniTownFashionShopManager>();
		shop.petDummy = dummy;
		shop.petDummyPos = stand;
		foreach (string item in fashionItems)
		{
			string lower = item.ToLower();
			Set(shop, lower + "Price", 0, 100, 500, 1500);
			Set(shop, lower + "LevelReq", 0, 1, 3, 5);
			Set(shop, "bought" + item, 1, 0, 0, 0);
		}

		// VIP gear is numbered after the fashion shop's (4 and 5); 1 to 3 are the fashion shop's,
		// beyond any VIP level here; 0 takes the item off.
		var vip = Builder.Find<MiniTownVIPStoreManager>();
		vip.petDummy = dummy;
		vip.petDummyPos = stand;
		foreach (string item in fashionItems) Set(vip, "vip" + item + "LevelReq", 0, 1000, 1000, 1000, 1, 5);

		var barber = Builder.Find<MiniTownBarberShopManager>();
		barber.petDummy = dummy;
		barber.changeNamePrice = 500;
		barber.catSkinPrice = Ints(300, 300, 300, 300, 300);
		barber.dogSkinPrice = Ints(300, 300, 300, 300, 300);

		Trigger<MiniTownFashionShopTrigger>();
		Trigger<MiniTownVIPStoreTrigger>();
		Trigger<MiniTownBarberShopTrigger>();
	}

	/// <summary>The preview pet: the played pet's race, its gear slots set as in the inspector.</summary>
	static GameObject Dummy()
	{
		string race = ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Race") == "Dog" ? "Dog" : "Cat";
		string b = race == "Cat" ? "cu_cat_" : "cu_puppy_";
		GameObject dummy = Prefabs.Model("PetDummy", race, typeof(PetInitDummy));
		string neck = b + "spine/" + b + "spine1/" + b + "spine2/" + b + "neck0/" + b + "neck1";
		var init = dummy.GetComponent<PetInitDummy>();
		init.neckTransform = dummy.transform.Find(neck);
		init.headTransform = dummy.transform.Find(neck + "/" + b + "head/headSlot");
		init.eyesTransform = dummy.transform.Find(neck + "/" + b + "head/eyesSlot");
		init.spineTransform = dummy.transform.Find(b + "spine/" + b + "spine1/spineSlot");
		return dummy;
	}

	static void Trigger<T>() where T : MonoBehaviour
	{
		if (Builder.Find<T>() != null) return;
		Builder.Fill(Builder.Add<T>(typeof(T).Name));
	}

	static void Set(object target, string field, params int[] values) =>
		target.GetType().GetField(field).SetValue(target, Ints(values));

	static ObscuredInt[] Ints(params int[] values) => System.Array.ConvertAll(values, v => (ObscuredInt)v);
}
