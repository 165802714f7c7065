using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Holds the VIP store state: level requirements per gear slot and the item index currently
/// selected in each slot.
/// </summary>
public class MiniTownVIPStoreManager : MonoBehaviour {
	public GameObject playerPet;
	public MiniTownGUI mGUI;
	public MiniTownManager mManager;
	public GameObject petDummy;
	private GameObject curVIPHat;
	private GameObject curVIPGlasses;
	private GameObject curVIPWings;
	private GameObject curVIPTrail;
	private GameObject curVIPCollar;
	
	public Transform petDummyPos;
	private Transform petDummyHead;
		
	/// <summary>
	/// Each array is indexed by item number in its slot; ObscuredInt keeps these values obscured in
	/// memory.
	/// </summary>
	public ObscuredInt[] vipHatLevelReq;
	public ObscuredInt[] vipGlassesLevelReq;
	public ObscuredInt[] vipWingsLevelReq;
	public ObscuredInt[] vipTrailLevelReq;
	public ObscuredInt[] vipCollarLevelReq;
	public ObscuredInt[] vipClothLevelReq;
	public ObscuredInt[] vipSocksLevelReq;
	
	public int curVIPHatNum;
	public int curVIPGlassesNum;
	public int curVIPWingsNum;
	public int curVIPTrailNum;
	public int curVIPCollarNum;
	public int curVIPClothNum;
	public int curVIPSocksNum;
	
	public int vipStoreSection;

	/// <summary>
	/// VIP sections 0 to 6 in the order of the fields above. VIP gear is numbered as the fashion
	/// shop's and saved under the same "<Item>ToUse_PetSlot_" keys; VIPStoreUIObjects 0 to 6 are
	/// the sections' item panels and label 56 shows the required VIP level or the refusal.
	/// </summary>
	private static readonly string[] sectionItem = { "Hat", "Glasses", "Wings", "Trail", "Collar", "Cloth", "Socks" };

	/// <summary>
	/// Opens a section and sets the preview pet on its stand with the player's fur.
	/// </summary>
	public void Button_VIP_Section (int section) {
		vipStoreSection = section;
		for (int i = 0; i < sectionItem.Length; i++) {
			mGUI.VIPStoreUIObjects[i].SetActive(i == section);
		}
		petDummy.transform.position = petDummyPos.position;
		petDummy.transform.rotation = petDummyPos.rotation;
		petDummy.SendMessage("LoadPetData");
		petDummy.SendMessage("LoadPetGear");
		mGUI.label[56].text = LanguageManager.uiText[55] + SectionLevelReq()[CurItemNum()];
	}

	/// <summary>
	/// Selects an item of the open section and tries it on the preview pet.
	/// </summary>
	public void Button_VIP_Item (int item) {
		PetInitDummy dummy = petDummy.GetComponent<PetInitDummy>();
		switch (vipStoreSection) {
			case 0: curVIPHatNum = item; dummy.ChangeHat(item); break;
			case 1: curVIPGlassesNum = item; dummy.ChangeGlasses(item); break;
			case 2: curVIPWingsNum = item; dummy.ChangeWings(item); break;
			case 3: curVIPTrailNum = item; dummy.ChangeTrail(item); break;
			case 4: curVIPCollarNum = item; dummy.ChangeCollar(item); break;
			case 5: curVIPClothNum = item; dummy.ChangeCloth(item); break;
			case 6: curVIPSocksNum = item; dummy.ChangeSocks(item); break;
		}
		mGUI.label[56].text = LanguageManager.uiText[55] + SectionLevelReq()[item];
	}

	/// <summary>
	/// Puts the selected item on the player's pet when the VIP level reaches the item's
	/// requirement; the pet then reloads its look and gear.
	/// </summary>
	public void Button_VIP_Equip () {
		int item = CurItemNum();
		if (PetData.petVIP >= SectionLevelReq()[item]) {
			ObscuredPrefs.SetInt(sectionItem[vipStoreSection] + "ToUse_PetSlot_" + PetData.petToPlay, item);
			playerPet.SendMessage("LoadPetData");
			playerPet.SendMessage("LoadPetGear");
			mManager.SendMessage("SetFlyButton");
		} else {
			mGUI.label[56].text = LanguageManager.uiText[57];
		}
	}

	private int CurItemNum () {
		int[] nums = { curVIPHatNum, curVIPGlassesNum, curVIPWingsNum, curVIPTrailNum, curVIPCollarNum, curVIPClothNum, curVIPSocksNum };
		return nums[vipStoreSection];
	}

	private ObscuredInt[] SectionLevelReq () {
		ObscuredInt[][] arrays = { vipHatLevelReq, vipGlassesLevelReq, vipWingsLevelReq, vipTrailLevelReq, vipCollarLevelReq, vipClothLevelReq, vipSocksLevelReq };
		return arrays[vipStoreSection];
	}
}
