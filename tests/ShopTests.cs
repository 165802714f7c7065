// The town's fashion shop, VIP store and barber, played in 02_MiniTown with a pet made in the menu.
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// The bone path from the cat rig to the head slot where hats are attached. It holds only for
	/// cats.
	/// </summary>
	const string HeadSlot = "cu_cat_spine/cu_cat_spine1/cu_cat_spine2/cu_cat_neck0/cu_cat_neck1/cu_cat_head/headSlot/";

	/// <summary>A level 1 cat made in slot 0 as the menu does, played in the town.</summary>
	static void Town(int gems, int vip = 0)
	{
		World.BootWithCat("Tom", 1);
		PetData.petGems = gems;
		// Saving the gems makes the saved prefs match the value before the town reads them.
		PetData.SaveGems();
		PetData.petVIP = vip;
		Engine.LoadNow(TownScene.Name);
		World.Run(1f);
	}

	static MiniTownGUI Gui => World.Find<MiniTownGUI>();
	static MiniTownFashionShopManager Shop => World.Find<MiniTownFashionShopManager>();
	static MiniTownBarberShopManager Barber => World.Find<MiniTownBarberShopManager>();
	/// <summary>
	/// Hats are attached as "(Clone)" instances under the town pet's head slot. The shop preview
	/// dummy is a separate object.
	/// </summary>
	static bool PetWears(string hat) => World.Find<PetInit>().transform.Find(HeadSlot + hat + "(Clone)") != null;

	/// <summary>
	/// Section, then item, then Buy: the purchase acts on the item chosen last.
	/// </summary>
	static void Buy(int section, int item)
	{
		Shop.Button_Fashion_Section(section);
		Shop.Button_Fashion_Item(item);
		Shop.Button_Fashion_Buy();
	}

	[Fact]
	public void BuyingPreviewsTheItemTakesTheGemsAndSavesThePurchase()
	{
		Town(600);
		// Hat 1 costs 100, so 600 gems leave 500.
		Buy(0, 1);
		// The item is tried on the shop's dummy, not on the pet.
		Assert.NotNull(World.Find<PetInitDummy>().headTransform.Find("Hat_1(Clone)"));
		Assert.Equal(500, ObscuredPrefs.GetInt("PetGems"));
		Assert.Equal("500", Gui.label[3].text);
		Assert.Equal(1, ObscuredPrefs.GetInt("BoughtHat_1"));
		Assert.True(Gui.FashionShopUIObjects[8].activeSelf);
		// Pressing Buy again on an owned item takes nothing.
		Shop.Button_Fashion_Buy();
		Assert.Equal(500, (int)PetData.petGems);
	}

	[Fact]
	public void BuyingIsRefusedForTooFewGems()
	{
		Town(50);
		Buy(0, 1);
		// 50 gems are fewer than the 100 price, so the lack-of-gems message is shown.
		Assert.Equal(LanguageManager.uiText[32], Gui.label[8].text);
		Assert.Equal(50, (int)PetData.petGems);
		Assert.Equal(0, ObscuredPrefs.GetInt("BoughtHat_1"));
	}

	[Fact]
	public void BuyingIsRefusedForTooLowALevel()
	{
		Town(5000);
		// Hat 3 is refused for a level 1 pet even with gems to spare.
		Buy(0, 3);
		Assert.Equal(LanguageManager.uiText[33], Gui.label[8].text);
		Assert.Equal(5000, (int)PetData.petGems);
		Assert.Equal(0, ObscuredPrefs.GetInt("BoughtHat_3"));
	}

	[Fact]
	public void EquippedItemIsWornAndStillWornAfterTheTownReloads()
	{
		Town(700);
		Buy(0, 1);
		Shop.Button_Fashion_Equip();
		// Frames are run so that the equipped hat appears on the town pet.
		World.Frames(10);
		Assert.True(PetWears("Hat_1"));
		// The fly button follows the wings put on, with no reload.
		Assert.False(Gui.window[7].activeSelf);
		Buy(2, 1);
		Shop.Button_Fashion_Equip();
		World.Run(0.3f);
		// Wings from section 2 show the fly window as soon as they are equipped.
		Assert.True(Gui.window[7].activeSelf);
		// Equipping item 0 of the wings section hides the fly window again.
		Shop.Button_Fashion_Item(0);
		Shop.Button_Fashion_Equip();
		World.Run(0.3f);
		Assert.False(Gui.window[7].activeSelf);
		Engine.LoadNow(TownScene.Name);
		World.Run(1f);
		Assert.True(PetWears("Hat_1"));
		// After the reload, both the worn hat and the bought flag remain.
		Assert.Equal(1, (int)Shop.boughtHat[1]);
	}

	[Fact]
	public void VipGearIsWornFromItsVipLevelAndRefusedBelowIt()
	{
		Town(0, vip: 2);
		var vip = World.Find<MiniTownVIPStoreManager>();
		vip.Button_VIP_Section(0);
		vip.Button_VIP_Item(5);
		vip.Button_VIP_Equip();
		// Hat 5 is above VIP level 2, so it is refused and the pref stays 0.
		Assert.Equal(LanguageManager.uiText[57], Gui.label[56].text);
		Assert.Equal(0, ObscuredPrefs.GetInt("HatToUse_PetSlot_0"));
		vip.Button_VIP_Item(4);
		vip.Button_VIP_Equip();
		World.Frames(10);
		Assert.Equal(4, ObscuredPrefs.GetInt("HatToUse_PetSlot_0"));
		Assert.True(PetWears("Hat_4"));
	}

	[Fact]
	public void NameChangeRefusesEmptyOffensiveAndUnpaidNames()
	{
		Town(600);
		Barber.Button_Barber_Section(0);
		// Sets the name, presses Change Name and returns the message the barber shows.
		string Rename(string name) { Gui.nameInputField.text = name; Barber.Button_Change_Name(); return Gui.label[91].text; }
		Assert.Equal(LanguageManager.menuText[39], Rename(""));
		Assert.Equal(LanguageManager.menuText[40], Rename("bitchy"));
		// A rename costs 500, leaving 100 of the 600 gems.
		Assert.Equal(LanguageManager.uiText[87], Rename("Max"));
		Assert.Equal("Max", ObscuredPrefs.GetString("Pet0Name"));
		Assert.Equal("Max", Gui.label[1].text);
		Assert.Equal(100, ObscuredPrefs.GetInt("PetGems"));
		// With 100 gems left, a second rename is refused and the name stays "Max".
		Assert.Equal(LanguageManager.uiText[32], Rename("Rex"));
		Assert.Equal("Max", ObscuredPrefs.GetString("Pet0Name"));
	}

	[Fact]
	public void SkinChangeIsPreviewedThenSavedForGems()
	{
		Town(400);
		Barber.Button_Barber_Section(1);
		Barber.Button_Skin_Item(3);
		// The chosen fur is previewed on the dummy's texture before anything is saved.
		Assert.Equal("Fur_Cat_3", World.Find<PetInitDummy>().GetComponentInChildren<SkinnedMeshRenderer>().material.GetTexture("_MainTex").name);
		Barber.Button_Change_Skin();
		Assert.Equal(LanguageManager.uiText[89], Gui.label[91].text);
		Assert.Equal(3, ObscuredPrefs.GetInt("Pet0Fur"));
		// A skin change costs 300, so 400 gems leave 100.
		Assert.Equal(100, ObscuredPrefs.GetInt("PetGems"));
	}

	[Fact]
	public void ErasingASlotTakesOffAllTheGearItWore()
	{
		Town(1000);
		for (int section = 0; section < 7; section++)
		{
			Buy(section, 1);
			Shop.Button_Fashion_Equip();
		}
		// Checked before erasing, so the later zero shows that erasing cleared a value that was
		// really set.
		Assert.Equal(1, ObscuredPrefs.GetInt("SocksToUse_PetSlot_0"));
		Engine.LoadNow(MenuScene.Name);
		World.Run(0.5f);
		// DeleteOldPet(0) is called directly on the menu's PetCreation.
		World.Find<PetCreation>().DeleteOldPet(0);
		foreach (string item in new[] { "Hat", "Glasses", "Wings", "Trail", "Cloth", "Collar", "Socks" })
			Assert.Equal(0, ObscuredPrefs.GetInt(item + "ToUse_PetSlot_0"));
	}
}
