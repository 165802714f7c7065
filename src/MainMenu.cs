/*
 * Drives the main menu of a pet game: it opens and closes UI windows held by mGUI, walks the
 * player through creating a pet in a chosen slot, buys extra slots with gems, and starts the
 * offline or online town scenes. Most button handlers share slotToSave and the preview model in
 * dummy; Button_Create_Pet must run before the create, erase, buy or play handlers, because they
 * read the slot and the preview it leaves behind. Start loads settings and the daily
 * rewarded-video counters from ObscuredPrefs, and HandleShowResult updates them as ads finish. The
 * Escape key is routed to Button_Back, which closes one window per press.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Linq;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class MainMenu : MonoBehaviour
{
	public MainMenuGUIManager mGUI;

	public PetCreation petCreation;

	AsyncOperation asyncLoading;

	/// <summary>
	/// Index of the slot picked last in Button_Create_Pet; -1 means no slot has been picked yet,
	/// and Start writes that value under "PetToLoad".
	/// </summary>
	int slotToSave = -1;

	/// <summary>
	/// The pet model previewed in the menu scene, made by ChangeDummy or ChangePet and destroyed
	/// whenever another slot is picked, creation ends or a slot is erased.
	/// </summary>
	GameObject dummy;

	//SETTINGS
	ObscuredInt graphicsLevel;
	ObscuredInt isSoundDisabled;

	//VIDEO
	ObscuredInt rewardedAdResult;
	ObscuredInt isPlayerRewarded;
	/// <summary>
	/// Number of rewarded ads finished today, from 0 to 3; HandleShowResult advances it and Start
	/// sets it back to 0 when the day changes.
	/// </summary>
	ObscuredInt adsWatchedToday;
	/// <summary>
	/// Days since DateTime.MinValue for today; lastDay holds the same count from the last reset, so
	/// a difference means a new calendar day.
	/// </summary>
	ObscuredInt currentDay;
	ObscuredInt lastDay;

	void Start ()
	{
		asyncLoading = null;
		slotToSave = -1;
		// Writing -1 here means no pet is marked to load until a slot is chosen again.
		ObscuredPrefs.SetInt("PetToLoad", slotToSave);

		//SETTINGS
		graphicsLevel = ObscuredPrefs.GetInt ("GraphicsLevel");
		isSoundDisabled = ObscuredPrefs.GetInt ("IsSoundDisabled");
		adsWatchedToday = ObscuredPrefs.GetInt ("AdsWatchedToday");
		// Applying the stored values through the button handlers also writes them back to prefs;
		// graphics values outside 0..2 are stored as 0.
		Button_Change_Graphics (graphicsLevel);
		Button_Change_Sound (isSoundDisabled);

		//ADS REWARD
		currentDay = (DateTime.Today - DateTime.MinValue).Days;
		lastDay = ObscuredPrefs.GetInt ("LastDay");
		isPlayerRewarded = ObscuredPrefs.GetInt ("IsPlayerRewarded");

		//REWARDED VIDEO
		if (currentDay != lastDay) {
			isPlayerRewarded = 0;
			adsWatchedToday = 0;
			ObscuredPrefs.SetInt ("IsPlayerRewarded", 0);
			ObscuredPrefs.SetInt ("AdsWatchedToday", 0);
			ObscuredPrefs.SetInt ("LastDay", currentDay);
		}
		// buttons[4] stays visible only until the third rewarded ad of the day is finished.
		if (isPlayerRewarded == 0) {
			mGUI.buttons [4].SetActive (true);
		} else {
			mGUI.buttons [4].SetActive (false);
		}

		if (Application.platform == RuntimePlatform.WindowsEditor){
			Debug.Log("Ads Watched Today: " + adsWatchedToday);
		}
	}

	void Update ()
	{
		if (asyncLoading != null) {
			// Only the single-player path sets asyncLoading, so the bar follows its load progress,
			// passed through MathFunc.Rounding with 3.
			mGUI.loadingBar.fillAmount = MathFunc.Rounding (asyncLoading.progress, 3);
		}

		if (Input.GetKeyDown (KeyCode.Escape)) {
			Button_Back ();
		}
	}

	/// <summary>
	/// Closes one window per call, checking higher window indices first, so stacked dialogs close
	/// before the panels under them; changing the order changes which window Escape closes.
	/// </summary>
	public void Button_Back ()
	{
		//SETTINGS/DEVELOPER SHOP
		if (mGUI.menuWindow [20].activeSelf) {
			mGUI.menuWindow [20].SetActive (false);
		} else if (mGUI.menuWindow [19].activeSelf) {
			mGUI.menuWindow [19].SetActive (false);
		} else if (mGUI.menuWindow [18].activeSelf) {
			mGUI.menuWindow [18].SetActive (false);
		} else if (mGUI.menuWindow [16].activeSelf) {
			mGUI.menuWindow [16].SetActive (false);
		} else if (mGUI.menuWindow [14].activeSelf) {
			mGUI.menuWindow [14].SetActive (false);
		} else if (mGUI.menuWindow [13].activeSelf) {
			mGUI.menuWindow [13].SetActive (false);
		} else if (mGUI.menuWindow [6].activeSelf) { //DELETE SLOT
			mGUI.menuWindow [6].SetActive (false);
		} else if (mGUI.menuWindow [5].activeSelf) {
			mGUI.menuWindow [5].SetActive (false);
		} else if (mGUI.menuWindow [4].activeSelf) {
			mGUI.menuWindow [4].SetActive (false);
		} else if (mGUI.menuWindow [3].activeSelf) {
			mGUI.menuWindow [3].SetActive (false);
		} else if (mGUI.menuWindow [2].activeSelf) {
			// Leaving settings (window 2) shows the main panel again and hides buttons[0].
			mGUI.menuWindow [2].SetActive (false);
			mGUI.menuWindow [0].SetActive (true);
			mGUI.buttons [0].SetActive (false);
		} else if (mGUI.menuWindow [1].activeSelf) {
			// Leaving pet creation (window 1) removes the preview, resets the step windows to the
			// first step (window 8) and clears the partial choices.
			if (dummy != null) {
				Destroy (dummy.gameObject);
			}
			mGUI.menuWindow [1].SetActive (false);
			mGUI.menuWindow [0].SetActive (true);

			mGUI.menuWindow [8].SetActive (true);
			mGUI.menuWindow [9].SetActive (false);
			mGUI.menuWindow [10].SetActive (false);
			mGUI.menuWindow [11].SetActive (false);
			mGUI.menuWindow [12].SetActive (false);

			mGUI.buttons [0].SetActive (false);
			petCreation.petGender = -1;
			petCreation.petRace = "Empty";
			petCreation.petFurColour = -1;
		} else if (mGUI.menuWindow [0].activeSelf) {
			// With only the main panel open, Back opens window 4 instead of closing anything.
			mGUI.menuWindow [4].SetActive (true);
		}
	}

	/// <summary>
	/// Slot 0 needs no purchase; slots 1 to 4 first check their bought flag and show the buy dialog
	/// (window 13) with the current price if unbought. An empty slot opens creation with cleared
	/// choices; a filled slot shows buttons[3] and loads its preview through ChangePet. slotToSave
	/// and PetData.petToPlay are set even for an unbought slot, which is what
	/// Button_Buy_New_Slot_Yes relies on.
	/// </summary>
	public void Button_Create_Pet (int slot)
	{
		if (slot == 0) {
			if (PetData.petSlot0 == 0) {
				if (dummy != null) {
					Destroy (dummy.gameObject);
				}
				mGUI.buttons [0].SetActive (true);
				mGUI.menuWindow [0].SetActive (false);
				mGUI.menuWindow [1].SetActive (true);
				mGUI.buttons [3].SetActive (false);
				petCreation.petGender = -1;
				petCreation.petRace = "NoRace";
				petCreation.petFurColour = -1;
			} else {
				mGUI.buttons [3].SetActive (true);
				StartCoroutine ("ChangePet", slot);
			}
			slotToSave = slot;
			PetData.petToPlay = slot;
		} else if (slot == 1) {
			if (PetData.slot1Bought == 0) {
				mGUI.menuWindow [13].SetActive (true);
				mGUI.menuLabel [25].text = PetData.petSlotPrice.ToString ();
				if (dummy != null) {
					Destroy (dummy.gameObject);
				}
			} else if (PetData.petSlot1 == 0) {
				if (dummy != null) {
					Destroy (dummy.gameObject);
				}
				mGUI.buttons [0].SetActive (true);
				mGUI.menuWindow [0].SetActive (false);
				mGUI.menuWindow [1].SetActive (true);
				mGUI.buttons [3].SetActive (false);
				petCreation.petGender = -1;
				petCreation.petRace = "NoRace";
				petCreation.petFurColour = -1;
			} else {
				mGUI.buttons [3].SetActive (true);
				StartCoroutine ("ChangePet", slot);
			}
			slotToSave = slot;
			PetData.petToPlay = slot;
		} else if (slot == 2) {
			if (PetData.slot2Bought == 0) {
				mGUI.menuWindow [13].SetActive (true);
				mGUI.menuLabel [25].text = PetData.petSlotPrice.ToString ();
				if (dummy != null) {
					Destroy (dummy.gameObject);
				}
			} else if (PetData.petSlot2 == 0) {
				if (dummy != null) {
					Destroy (dummy.gameObject);
				}
				mGUI.buttons [0].SetActive (true);
				mGUI.menuWindow [0].SetActive (false);
				mGUI.menuWindow [1].SetActive (true);
				mGUI.buttons [3].SetActive (false);
				petCreation.petGender = -1;
				petCreation.petRace = "NoRace";
				petCreation.petFurColour = -1;
			} else {
				mGUI.buttons [3].SetActive (true);
				StartCoroutine ("ChangePet", slot);
			}
			slotToSave = slot;
			PetData.petToPlay = slot;
		} else if (slot == 3) {
			if (PetData.slot3Bought == 0) {
				mGUI.menuWindow [13].SetActive (true);
				mGUI.menuLabel [25].text = PetData.petSlotPrice.ToString ();
				if (dummy != null) {
					Destroy (dummy.gameObject);
				}
			} else if (PetData.petSlot3 == 0) {
				if (dummy != null) {
					Destroy (dummy.gameObject);
				}
				mGUI.buttons [0].SetActive (true);
				mGUI.menuWindow [0].SetActive (false);
				mGUI.menuWindow [1].SetActive (true);
				mGUI.buttons [3].SetActive (false);
				petCreation.petGender = -1;
				petCreation.petRace = "NoRace";
				petCreation.petFurColour = -1;
			} else {
				mGUI.buttons [3].SetActive (true);
				StartCoroutine ("ChangePet", slot);
			}
			slotToSave = slot;
			PetData.petToPlay = slot;
		} else if (slot == 4) {
			if (PetData.slot4Bought == 0) {
				mGUI.menuWindow [13].SetActive (true);
				mGUI.menuLabel [25].text = PetData.petSlotPrice.ToString ();
				if (dummy != null) {
					Destroy (dummy.gameObject);
				}
			} else if (PetData.petSlot4 == 0) {
				if (dummy != null) {
					Destroy (dummy.gameObject);
				}
				mGUI.buttons [0].SetActive (true);
				mGUI.menuWindow [0].SetActive (false);
				mGUI.menuWindow [1].SetActive (true);
				mGUI.buttons [3].SetActive (false);
				petCreation.petGender = -1;
				petCreation.petRace = "NoRace";
				petCreation.petFurColour = -1;
			} else {
				mGUI.buttons [3].SetActive (true);
				StartCoroutine ("ChangePet", slot);
			}
			slotToSave = slot;
			PetData.petToPlay = slot;
		} else {
			// Any slot outside 0..4 only logs and leaves slotToSave unchanged.
			Debug.Log ("Please add more slots to the game");
		}
	}

	/// <summary>
	/// First creation step: stores the gender and moves from window 8 to the race window 9.
	/// </summary>
	public void Button_Create_Gender (int gender)
	{
		mGUI.menuWindow [8].SetActive (false);
		mGUI.menuWindow [9].SetActive (true);

		petCreation.petGender = gender;
	}

	/// <summary>
	/// Stores the race and swaps the preview to that race's prefab on the next frame end.
	/// </summary>
	public void Button_Create_Race (string race)
	{
		petCreation.petRace = race;
		StartCoroutine ("ChangeDummy", race);
	}

	/// <summary>
	/// Cat goes to fur window 10 and Dog to fur window 11; any other race stays on window 9, while
	/// the fur colour is still set to 0.
	/// </summary>
	public void Button_Create_Race_Done ()
	{
		if (petCreation.petRace == "Cat") {
			mGUI.menuWindow [9].SetActive (false);
			mGUI.menuWindow [10].SetActive (true);
		} else if (petCreation.petRace == "Dog") {
			mGUI.menuWindow [9].SetActive (false);
			mGUI.menuWindow [11].SetActive (true);
		}

		petCreation.petFurColour = 0;
	}

	/// <summary>
	/// Needs a preview in dummy; the texture path joins race and colour, for example race "Cat" and
	/// colour 2 give "Fur/Fur_Cat_2".
	/// </summary>
	public void Button_Create_Fur_Colour (int furColour)
	{
		petCreation.petFurColour = furColour;
		dummy.GetComponentInChildren<SkinnedMeshRenderer> ().material.SetTexture ("_MainTex", Resources.Load<Texture> ("Fur/Fur_" + petCreation.petRace + "_" + furColour));
	}

	public void Button_Create_Fur_Colour_Done ()
	{
		// A negative colour (the -1 reset value) keeps the player on the fur step; otherwise the
		// name window 12 opens.
		if (petCreation.petFurColour >= 0) {
			mGUI.menuWindow [10].SetActive (false);
			mGUI.menuWindow [11].SetActive (false);
			mGUI.menuWindow [12].SetActive (true);
		}
	}

	/// <summary>
	/// Moves the name field: 0 anchors it to the top centre, 440 units down; any other value
	/// anchors it to the bottom centre, 160 units up.
	/// </summary>
	public void Input_Field_Set (int nameField)
	{
		if (nameField == 0) { //Set for keyboard is bottom
			mGUI.nameInputField.GetComponent<RectTransform> ().anchorMin = new Vector2 (0.5f, 1);
			mGUI.nameInputField.GetComponent<RectTransform> ().anchorMax = new Vector2 (0.5f, 1);
			mGUI.nameInputField.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0f, -440f);
		} else {	//Set for keyboard is top
			mGUI.nameInputField.GetComponent<RectTransform> ().anchorMin = new Vector2 (0.5f, 0);
			mGUI.nameInputField.GetComponent<RectTransform> ().anchorMax = new Vector2 (0.5f, 0);
			mGUI.nameInputField.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0f, 160f);
		}
	}

	public void Button_Create_NameWarning_Close ()
	{
		mGUI.menuWindow [5].SetActive (false);
	}

	public void Button_Select_Pet_Warning_Close ()
	{
		mGUI.menuWindow [18].SetActive (false);
	}

	public void Button_Create_Done ()
	{
		// Because && binds before ||, this branch is taken when the text is empty and not flagged,
		// or when it is exactly one space; both show menuText[39] in window 5.
		if (!BadWordsManager.IsNameBad (mGUI.nameInputField.text) && mGUI.nameInputField.text == string.Empty || mGUI.nameInputField.text == " ") {
			mGUI.menuLabel [63].text = LanguageManager.menuText [39];
			mGUI.menuWindow [5].SetActive (true);
		} else if (BadWordsManager.IsNameBad (mGUI.nameInputField.text)) {
			//Name contains bad words
			mGUI.menuLabel [63].text = LanguageManager.menuText [40];
			mGUI.menuWindow [5].SetActive (true);
		} else {
			// On a valid name the preview is removed, the creation windows return to their first
			// step and the field is cleared before the pet is created in the picked slot.
			Destroy (dummy.gameObject);
			petCreation.petName = mGUI.nameInputField.text;
			mGUI.menuWindow [0].SetActive (true);
			mGUI.menuWindow [1].SetActive (false);

			mGUI.menuWindow [8].SetActive (true);
			mGUI.menuWindow [9].SetActive (false);
			mGUI.menuWindow [10].SetActive (false);
			mGUI.menuWindow [11].SetActive (false);
			mGUI.menuWindow [12].SetActive (false);

			mGUI.buttons [0].SetActive (false);

			mGUI.nameInputField.text = string.Empty;
			Input_Field_Set (1); //KEYBOARD BOTTOM

			petCreation.CreateNewPet (slotToSave);
		}
	}

	public void Button_Erase_Slot_Ask ()
	{
		mGUI.menuWindow [6].SetActive (true);
	}

	/// <summary>
	/// Erases the pet in slotToSave, hides buttons[3] and removes the preview; it needs a preview
	/// in dummy.
	/// </summary>
	public void Button_Erase_Slot_Yes ()
	{
		mGUI.menuWindow [6].SetActive (false);
		petCreation.DeleteOldPet (slotToSave);
		mGUI.buttons [3].SetActive (false);
		Destroy (dummy.gameObject);
	}

	public void Button_Erase_Slot_No ()
	{
		mGUI.menuWindow [6].SetActive (false);
	}

	/// <summary>
	/// Buys the slot last picked in Button_Create_Pet; with too few gems the dialog still closes
	/// and nothing changes. Each purchase raises the price by 2000, for example 5000 gems and a
	/// price of 3000 leave 2000 gems and a price of 5000 for the next slot.
	/// </summary>
	public void Button_Buy_New_Slot_Yes ()
	{
		mGUI.menuWindow [13].SetActive (false);
		if (slotToSave == 1) {
			if (PetData.petGems >= PetData.petSlotPrice) {
				PetData.slot1Bought = 1;
				ObscuredPrefs.SetInt ("IsSlot1Bought", PetData.slot1Bought);
				mGUI.menuLabel [20].text = LanguageManager.menuText [0];
				PetData.petGems = PetData.petGems - PetData.petSlotPrice;
				ObscuredPrefs.SetInt ("PetGems", PetData.petGems);
				PetData.petSlotPrice = PetData.petSlotPrice + 2000;
				ObscuredPrefs.SetInt ("PetSlotPrice", PetData.petSlotPrice);
				mGUI.menuLabel [24].text = PetData.petGems.ToString ();
			}
		} else if (slotToSave == 2) {
			if (PetData.petGems >= PetData.petSlotPrice) {
				PetData.slot2Bought = 1;
				ObscuredPrefs.SetInt ("IsSlot2Bought", PetData.slot2Bought);
				mGUI.menuLabel [21].text = LanguageManager.menuText [0];
				PetData.petGems = PetData.petGems - PetData.petSlotPrice;
				ObscuredPrefs.SetInt ("PetGems", PetData.petGems);
				PetData.petSlotPrice = PetData.petSlotPrice + 2000;
				ObscuredPrefs.SetInt ("PetSlotPrice", PetData.petSlotPrice);
				mGUI.menuLabel [24].text = PetData.petGems.ToString ();
			}
		} else if (slotToSave == 3) {
			if (PetData.petGems >= PetData.petSlotPrice) {
				PetData.slot3Bought = 1;
				ObscuredPrefs.SetInt ("IsSlot3Bought", PetData.slot3Bought);
				mGUI.menuLabel [81].text = LanguageManager.menuText [0];
				PetData.petGems = PetData.petGems - PetData.petSlotPrice;
				ObscuredPrefs.SetInt ("PetGems", PetData.petGems);
				PetData.petSlotPrice = PetData.petSlotPrice + 2000;
				ObscuredPrefs.SetInt ("PetSlotPrice", PetData.petSlotPrice);
				mGUI.menuLabel [24].text = PetData.petGems.ToString ();
			}
		} else if (slotToSave == 4) {
			if (PetData.petGems >= PetData.petSlotPrice) {
				PetData.slot4Bought = 1;
				ObscuredPrefs.SetInt ("IsSlot4Bought", PetData.slot4Bought);
				mGUI.menuLabel [82].text = LanguageManager.menuText [0];
				PetData.petGems = PetData.petGems - PetData.petSlotPrice;
				ObscuredPrefs.SetInt ("PetGems", PetData.petGems);
				PetData.petSlotPrice = PetData.petSlotPrice + 2000;
				ObscuredPrefs.SetInt ("PetSlotPrice", PetData.petSlotPrice);
				mGUI.menuLabel [24].text = PetData.petGems.ToString ();
			}
		}
	}

	public void Button_Buy_New_Slot_No ()
	{
		mGUI.menuWindow [13].SetActive (false);
	}

	/// <summary>
	/// With every slot empty this starts creation in slot 0. Since &amp;&amp; binds before ||, the
	/// scene loads only when a preview exists and at least one slot is filled; otherwise window 18
	/// asks the player to pick a pet first.
	/// </summary>
	public void Button_Singleplayer ()
	{
		if (PetData.petSlot0 == 0 && PetData.petSlot1 == 0 && PetData.petSlot2 == 0 && PetData.petSlot3 == 0 && PetData.petSlot4 == 0) {
			Button_Create_Pet (0);
		} else if (dummy != null && PetData.petSlot0 == 1 || dummy != null && PetData.petSlot1 == 1 || dummy != null && PetData.petSlot2 == 1 || dummy != null && PetData.petSlot3 == 1 || dummy != null && PetData.petSlot4 == 1) {
			mGUI.menuWindow [0].SetActive (false);
			mGUI.menuWindow [7].SetActive (true);
			AdMob_Ads_Manager.ShowInterstitialAd ();
			// Keeping the operation lets Update drive the loading bar from its progress.
			asyncLoading = SceneManager.LoadSceneAsync ("02_MiniTown", LoadSceneMode.Single);
		} else {
			mGUI.menuWindow [18].SetActive (true);
		}
	}

	public void Button_Settings ()
	{
		mGUI.menuWindow [0].SetActive (false);
		mGUI.menuWindow [2].SetActive (true);
		mGUI.buttons [0].SetActive (true);
	}

	/// <summary>
	/// Preset 0 gives quality 0 with effects off, 1 gives quality 1 with effects off, 2 gives
	/// quality 1 with effects on; any other value is treated as 0. RequireReceiver makes Unity log
	/// an error when the main camera has nothing that handles SetEffects.
	/// </summary>
	public void Button_Change_Graphics (int graphicsPreset)
	{
		if (graphicsPreset == 0) {
			QualitySettings.SetQualityLevel (0);
			Camera.main.SendMessage ("SetEffects", 0, SendMessageOptions.RequireReceiver);
			ObscuredPrefs.SetInt ("GraphicsLevel", 0);
			ObscuredPrefs.SetInt ("EffectsLevel", 0);
		} else if (graphicsPreset == 1) {
			QualitySettings.SetQualityLevel (1);
			Camera.main.SendMessage ("SetEffects", 0, SendMessageOptions.RequireReceiver);
			ObscuredPrefs.SetInt ("GraphicsLevel", 1);
			ObscuredPrefs.SetInt ("EffectsLevel", 0);
		} else if (graphicsPreset == 2) {
			QualitySettings.SetQualityLevel (1);
			Camera.main.SendMessage ("SetEffects", 1, SendMessageOptions.RequireReceiver);
			ObscuredPrefs.SetInt ("GraphicsLevel", 2);
			ObscuredPrefs.SetInt ("EffectsLevel", 1);
		} else {
			QualitySettings.SetQualityLevel (0);
			Camera.main.SendMessage ("SetEffects", 0, SendMessageOptions.RequireReceiver);
			ObscuredPrefs.SetInt ("GraphicsLevel", 0);
			ObscuredPrefs.SetInt ("EffectsLevel", 0);
		}
	}

	/// <summary>
	/// Only 0 (sound on) and 1 (muted) are handled; other values change neither volume nor prefs.
	/// </summary>
	public void Button_Change_Sound (int soundPreset)
	{
		if (soundPreset == 0) {
			AudioListener.volume = 1;
			ObscuredPrefs.SetInt ("IsSoundDisabled", 0);
		} else if (soundPreset == 1) {
			AudioListener.volume = 0;
			ObscuredPrefs.SetInt ("IsSoundDisabled", 1);
		}
	}

	public void Button_Rate_Game ()
	{
		if (Application.platform == RuntimePlatform.Android) {
			Application.OpenURL ("market://details?id=com.example.pocketpets");
		} else {
			Debug.Log("Can't open application store right now");
		}
	}

	/// <summary>
	/// PhotonNetwork.LoadLevel is not tracked by asyncLoading, so the bar is filled to full before
	/// loading; server 0 loads the no-PVP town and server 1 the PVP town.
	/// </summary>
	public void Button_Select_Server (int server)
	{
		if (server == 0) {//Single player zone (No PVP)
			mGUI.loadingBar.fillAmount = 1f;
			mGUI.menuWindow [0].SetActive (false);
			mGUI.menuWindow [7].SetActive (true);
			mGUI.menuWindow [20].SetActive (false);
			AdMob_Ads_Manager.ShowInterstitialAd ();
			PhotonNetwork.LoadLevel ("03_MiniTown_OnLine_No_PVP");
		} else if (server == 1) {//Player vs Player
			mGUI.loadingBar.fillAmount = 1f;
			mGUI.menuWindow [0].SetActive (false);
			mGUI.menuWindow [7].SetActive (true);
			mGUI.menuWindow [20].SetActive (false);
			AdMob_Ads_Manager.ShowInterstitialAd ();
			PhotonNetwork.LoadLevel ("03_MiniTown_OnLine");
		} else {
			Debug.Log ("Can't select server");
		}
	}

	/// <summary>
	/// REWARDED VIDEO BEGINS///
	/// </summary>

	public void Button_Watch_Video_Ad ()
	{
		const string myPlacementId = "rewardedVideo";

		// When no ad is ready for the placement the call does nothing and no result is reported.
		if (Advertisement.IsReady (myPlacementId)) {
			ShowOptions options = new ShowOptions ();
			options.resultCallback = HandleShowResult;

			Advertisement.Show (myPlacementId, options);
		}
	}

	/// <summary>
	/// A finished ad grants 100 gems for each of the first three views a day; the third also hides
	/// buttons[4] and marks the player rewarded, so Start keeps the button hidden until the day
	/// changes. A fourth finished ad grants nothing. All finished results end with window 15
	/// showing menuText[44].
	/// </summary>
	private void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			{
				Debug.Log ("The ad was successfully shown.");
				if (adsWatchedToday == 0) {
					PetData.petGems = PetData.petGems + 100;
					PetData.SaveGems ();
					mGUI.menuLabel [24].text = PetData.petGems.ToString ();
					mGUI.menuWindow [15].SetActive (false);
					adsWatchedToday = 1;
					ObscuredPrefs.SetInt ("AdsWatchedToday", 1);
				} else if (adsWatchedToday == 1) {
					PetData.petGems = PetData.petGems + 100;
					PetData.SaveGems ();
					mGUI.menuLabel [24].text = PetData.petGems.ToString ();
					mGUI.menuWindow [15].SetActive (false);
					adsWatchedToday = 2;
					ObscuredPrefs.SetInt ("AdsWatchedToday", 2);
				} else if (adsWatchedToday == 2) {
					PetData.petGems = PetData.petGems + 100;
					PetData.SaveGems ();
					mGUI.menuLabel [24].text = PetData.petGems.ToString ();
					mGUI.menuWindow [15].SetActive (false);
					mGUI.buttons [4].SetActive (false);
					isPlayerRewarded = 1;
					adsWatchedToday = 3;
					ObscuredPrefs.SetInt ("IsPlayerRewarded", 1);
					ObscuredPrefs.SetInt ("AdsWatchedToday", 3);
				} else {
					Debug.Log ("You watched all available rewarded ads");
				}


				rewardedAdResult = 2;
				mGUI.menuLabel [69].text = LanguageManager.menuText [44];
				mGUI.menuWindow [15].SetActive (true);

				break;
			}
		// Skipped and failed ads both show menuText[45] and differ only in the stored result.
		case ShowResult.Skipped:
			{
				Debug.Log ("The ad was skipped before reaching the end.");
				rewardedAdResult = 1;
				mGUI.menuLabel [69].text = LanguageManager.menuText [45];
				mGUI.menuWindow [15].SetActive (true);
				break;
			}
		case ShowResult.Failed:
			{
				Debug.LogError ("The ad failed to be shown.");
				rewardedAdResult = 0;
				mGUI.menuLabel [69].text = LanguageManager.menuText [45];
				mGUI.menuWindow [15].SetActive (true);
				break;
			}
		}
	}

	/// <summary>
	/// Each of the three results HandleShowResult can store closes window 15; other values only
	/// log.
	/// </summary>
	public void Button_Get_Reward ()
	{
		if (rewardedAdResult == 0) {
			//get(0) - reward is not available
			mGUI.menuWindow [15].SetActive (false);
		} else if (rewardedAdResult == 1) {
			//get(1) - you need to watch full video to get a reward
			mGUI.menuWindow [15].SetActive (false);
		} else if (rewardedAdResult == 2) {
			//get(2) - reward is granted
			mGUI.menuWindow [15].SetActive (false);
		} else {
			Debug.Log ("Reward is not available");
		}
	}

	/// <summary>
	/// REWARDED VIDEO ENDS///
	/// </summary>

	/// <summary>
	/// IN APP PURCHASE BEGINS HERE
	/// </summary>
	public void Button_InAppStoreOpen ()
	{
		mGUI.menuWindow [14].SetActive (true);
		InAppBillingManager.CheckLicense ();
	}

	/// <summary>
	/// Packs 0 to 5 map to numbered product ids and 6 to the starter pack; other values start no
	/// purchase.
	/// </summary>
	public void Button_InAppStore_Buy_Gems (int gemsPack)
	{
		if (gemsPack == 0) {
			InAppBillingManager.DoPurchase ("play_market_gems_pack_0");
		} else if (gemsPack == 1) {
			InAppBillingManager.DoPurchase ("play_market_gems_pack_1");
		} else if (gemsPack == 2) {
			InAppBillingManager.DoPurchase ("play_market_gems_pack_2");
		} else if (gemsPack == 3) {
			InAppBillingManager.DoPurchase ("play_market_gems_pack_3");
		} else if (gemsPack == 4) {
			InAppBillingManager.DoPurchase ("play_market_gems_pack_4");
		} else if (gemsPack == 5) {
			InAppBillingManager.DoPurchase ("play_market_gems_pack_5");
		} else if (gemsPack == 6) {
			//starter pack
			InAppBillingManager.DoPurchase ("play_market_starter_pack");
		}
	}

	public void Button_Quit ()
	{
		Application.Quit ();
	}

	public void Button_InAppPurchase_Close ()
	{
		mGUI.menuWindow [16].SetActive (false);
	}

	/// <summary>
	/// IN APP PURCHASE ENDS HERE
	/// </summary>

	public void Button_Play_OnLine ()
	{
		//PVP
		if (PetData.petSlot0 == 0 && PetData.petSlot1 == 0 && PetData.petSlot2 == 0 && PetData.petSlot3 == 0 && PetData.petSlot4 == 0) {
			Button_Create_Pet (0);
		} else if (dummy != null && PetData.petSlot0 == 1 || dummy != null && PetData.petSlot1 == 1 || dummy != null && PetData.petSlot2 == 1 || dummy != null && PetData.petSlot3 == 1 || dummy != null && PetData.petSlot4 == 1) {
			mGUI.menuWindow [20].SetActive (true);
			//Next step is to select server or single player
		} else {
			mGUI.menuWindow [18].SetActive (true);
		}
	}

	/// <summary>
	/// Waits for the end of the frame, then loads "Prefabs/&lt;race&gt;_Prefab" and places it at a
	/// fixed point turned 180 degrees; an existing preview is destroyed one frame end later and
	/// then replaced.
	/// </summary>
	IEnumerator ChangeDummy (string dummyRace)
	{
		yield return new WaitForEndOfFrame ();
		if (dummy == null) {
			dummy = Instantiate (Resources.Load ("Prefabs/" + dummyRace + "_Prefab"), new Vector3 (-2f, 0.12f, 125.5f), Quaternion.Euler (0, 180f, 0)) as GameObject;
		} else {
			yield return new WaitForEndOfFrame ();
			Destroy (dummy.gameObject);
			dummy = Instantiate (Resources.Load ("Prefabs/" + dummyRace + "_Prefab"), new Vector3 (-2f, 0.12f, 125.5f), Quaternion.Euler (0, 180f, 0)) as GameObject;
		}
	}

	/// <summary>
	/// Reads the race stored for the slot, for example slot 3 reads "Pet3Race", and builds its
	/// preview like ChangeDummy. It waits one more frame end after spawning before asking the new
	/// object to load its data and gear.
	/// </summary>
	IEnumerator ChangePet (int slotNum)
	{
		yield return new WaitForEndOfFrame ();
		ObscuredString dummyRace = ObscuredPrefs.GetString ("Pet" + slotNum + "Race");
		yield return new WaitForEndOfFrame ();
		if (dummy == null) {
			dummy = Instantiate (Resources.Load ("Prefabs/" + dummyRace + "_Prefab"), new Vector3 (-2f, 0.12f, 125.5f), Quaternion.Euler (0, 180f, 0)) as GameObject;
			yield return new WaitForEndOfFrame ();
			dummy.SendMessage ("LoadPetData");
			dummy.SendMessage ("LoadPetGear");
		} else {
			yield return new WaitForEndOfFrame ();
			Destroy (dummy.gameObject);
			dummy = Instantiate (Resources.Load ("Prefabs/" + dummyRace + "_Prefab"), new Vector3 (-2f, 0.12f, 125.5f), Quaternion.Euler (0, 180f, 0)) as GameObject;
			yield return new WaitForEndOfFrame ();
			dummy.SendMessage ("LoadPetData");
			dummy.SendMessage ("LoadPetGear");
		}
	}
}
