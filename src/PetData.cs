/*
 * Keeps pet save data in ObscuredPrefs and counts down a pet's in-game age while a play scene is
 * loaded. Static fields hold the loaded slot flags, gems and VIP state, and petToPlay chooses
 * which "Pet{n}" keys the static helpers and the age timer use. Start keeps the object alive
 * across scene loads, schedules InitData one second later and hooks LevelLoaded. LevelLoaded
 * enables the timer in scenes other than build indexes 0 and 1, and saves and disables it when one
 * of those loads. While the timer is enabled, Update adds age every three hours and
 * AgeTimerAutoSave saves the remaining time every ten seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class PetData : MonoBehaviour {

	public static ObscuredInt petToPlay;
    public static ObscuredInt petSlot0, petSlot1, petSlot2, petSlot3, petSlot4;
	public static ObscuredInt petSlotPrice;
	public static ObscuredInt slot1Bought, slot2Bought, slot3Bought, slot4Bought;
	public static ObscuredInt petGems;
	public static ObscuredInt petVIP;
	public static ObscuredInt firstPlay;
	public static ObscuredInt isPlayerDead;

	private ObscuredBool isAgeTimerEnabled;
	private ObscuredFloat curPetAgeTimer;
	private ObscuredInt ageToSet;

	/// <summary>
	/// Build index of the last loaded scene, written at the end of LevelLoaded and read by
	/// OnApplicationPause and AgeTimerAutoSave.
	/// </summary>
	private int loadedLevel;


	void Start () {
		DontDestroyOnLoad(this);
		StartCoroutine ("InitData", 1f);
		// Reads the timer under whatever petToPlay holds at startup; LevelLoaded reloads it when a
		// play scene opens.
		curPetAgeTimer = ObscuredPrefs.GetFloat ("Pet" + petToPlay + "AgeTimer");
		firstPlay = ObscuredPrefs.GetInt("FirstPlay");
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += LevelLoaded;
	}

	private void Update(){
		if (isAgeTimerEnabled == true) {
				curPetAgeTimer -= Time.deltaTime;
					// 3 * 3600 is 10800 seconds. The reset drops any overshoot below zero, and at
					// most one age step is taken per frame.
					if (curPetAgeTimer <= 0) {
						ageToSet += 1;
						curPetAgeTimer = 3 * 3600;
						ObscuredPrefs.SetInt ("Pet" + petToPlay + "Age", ageToSet);
						ObscuredPrefs.SetFloat ("Pet" + petToPlay + "AgeTimer", 3 * 3600);
					
				}
			}
	}
		
	/// <summary>
	/// Every slot key is a prefix, the slot number and a suffix, so slot 2's name is stored under
	/// "Pet2Name". The age timer starts at 10800 seconds and NextExp at 100.
	/// </summary>
	public static void SaveSlotData(int slotNum, string pRace, int pGender, int pFur, string pName, int pLevel, float pExp , int pAge, int pFrags, int pHP) {
		ObscuredPrefs.SetInt("IsPetSlot" + slotNum + "Busy" , 1);
        ObscuredPrefs.SetString("Pet" + slotNum + "Race", pRace);
		ObscuredPrefs.SetInt("Pet" + slotNum + "Gender", pGender);
		ObscuredPrefs.SetInt("Pet" + slotNum + "Fur", pFur);
		ObscuredPrefs.SetString("Pet" + slotNum + "Name", pName);
		ObscuredPrefs.SetInt("Pet" + slotNum + "Level", pLevel);
		ObscuredPrefs.SetFloat("Pet" + slotNum + "Exp", pExp);
		ObscuredPrefs.SetFloat("Pet" + slotNum + "NextExp", 100);
		ObscuredPrefs.SetInt ("Pet" + slotNum + "Age", pAge);
		ObscuredPrefs.SetFloat ("Pet" + slotNum + "AgeTimer", 3 * 3600);
		ObscuredPrefs.SetInt ("Pet" + slotNum + "Frags", pFrags);
		ObscuredPrefs.SetInt ("Pet" + slotNum + "HP", pHP);
        Debug.Log ("Slot: "  + slotNum +" Saved");
    }

    public static void EraseSlotData(int slotNum) {
        ObscuredPrefs.SetInt("IsPetSlot" + slotNum + "Busy" , 0);
		ObscuredPrefs.SetString("Pet" + slotNum + "Race", "NoRace");
		ObscuredPrefs.SetInt("Pet" + slotNum + "Gender", -1);
		ObscuredPrefs.SetInt("Pet" + slotNum + "Fur", -1);
		ObscuredPrefs.SetString("Pet" + slotNum + "Name", "NoName");
		ObscuredPrefs.SetInt("Pet" + slotNum + "Level", -1);
		ObscuredPrefs.SetFloat("Pet" + slotNum + "Exp", 0);
		ObscuredPrefs.SetFloat("Pet" + slotNum + "NextExp", 100);
		ObscuredPrefs.SetInt ("Pet" + slotNum + "Age", -1);
		ObscuredPrefs.SetFloat ("Pet" + slotNum + "AgeTimer", 0);
		ObscuredPrefs.SetInt ("Pet" + slotNum + "Frags", 0);
		ObscuredPrefs.SetInt ("Pet" + slotNum + "HP", -1);
		// This key must match the one LevelLoaded reads, including the space before _Dead.
		ObscuredPrefs.SetInt ("IsPlayer_" + slotNum + " _Dead", 0);
		ObscuredPrefs.SetInt ("HatToUse_PetSlot_" + slotNum, 0);
		ObscuredPrefs.SetInt ("GlassesToUse_PetSlot_" + slotNum, 0);
		ObscuredPrefs.SetInt ("WingsToUse_PetSlot_" + slotNum, 0);
		ObscuredPrefs.SetInt ("TrailToUse_PetSlot_" + slotNum, 0);
		ObscuredPrefs.SetInt ("ClothToUse_PetSlot_" + slotNum, 0);
		ObscuredPrefs.SetInt ("CollarToUse_PetSlot_" + slotNum, 0);
		ObscuredPrefs.SetInt ("SocksToUse_PetSlot_" + slotNum, 0);
        Debug.Log("Slot: "  + slotNum + " Erased");
    }

	/// <summary>
	/// Adds experience and keeps levelling up while the stored exp reaches the threshold; each
	/// level multiplies the threshold by 2.3 and rounds it. Example: exp 90, threshold 100, add 250
	/// gives 340, so level +1, exp 240, threshold 230. The AddExp(0) call rereads these, levels up
	/// again to exp 10 and threshold 529, then stores 10.
	/// </summary>
	public static void AddExp(float expToAdd) {
		ObscuredFloat curExp = ObscuredPrefs.GetFloat ("Pet" + petToPlay + "Exp");
		ObscuredFloat nextExp = ObscuredPrefs.GetFloat ("Pet" + petToPlay + "NextExp");
		ObscuredInt curLevel = ObscuredPrefs.GetInt("Pet" + petToPlay + "Level");
		// With a threshold of zero or less every call would level up, so such a value is treated
		// as 100.
		if (nextExp <= 0) {
				nextExp = 100;
			}
		curExp = curExp + expToAdd;
		if (curExp >= nextExp) {
			curLevel += 1;
			curExp = curExp - nextExp;
			nextExp = nextExp * 2.3f;
			nextExp = Mathf.RoundToInt(nextExp);
			ObscuredPrefs.SetInt ("Pet" + petToPlay + "Level", curLevel);
			ObscuredPrefs.SetFloat("Pet" + petToPlay + "Exp", curExp);
			ObscuredPrefs.SetFloat("Pet" + petToPlay + "NextExp", nextExp);
			AddExp (0);
		}else{
			ObscuredPrefs.SetFloat("Pet" + petToPlay + "Exp", curExp);
		}
		Debug.Log("Exp Added\nExp: " + curExp);
    }

	public static void SaveGems(){
		ObscuredPrefs.SetInt ("PetGems", petGems);
	}
	public static void SaveVIP(){
		ObscuredPrefs.SetInt ("PetVIP", petVIP);
	}

	/// <summary>
	/// Stores frags as the new total for the current pet, replacing the saved value rather than
	/// adding to it.
	/// </summary>
	public static void AddFrags(int frags){
		ObscuredPrefs.SetInt ("Pet" + petToPlay + "Frags", frags);
	}

	public static void ChangePetName(string newName){
		ObscuredPrefs.SetString ("Pet" + petToPlay + "Name", newName);
	}

	public static void ChangePetSkin(int newSkin){
		ObscuredPrefs.SetInt ("Pet" + petToPlay + "Fur", newSkin);
	}

	/// <summary>
	/// Runs on both pause and resume, since pauseStatus is not checked. It saves only in scenes
	/// other than build indexes 0 and 1.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus) {
		if (loadedLevel != 0 && loadedLevel != 1) {
			ObscuredPrefs.SetFloat ("Pet" + petToPlay + "AgeTimer", curPetAgeTimer);
			Debug.Log ("Age Timer Saved On Pause: " + curPetAgeTimer);
		}
	}
		
	IEnumerator InitData(float waitTime) {
		yield return new WaitForSeconds (waitTime);

		petSlot0 = ObscuredPrefs.GetInt ("IsPetSlot0Busy");
		petSlot1 = ObscuredPrefs.GetInt ("IsPetSlot1Busy");
		petSlot2 = ObscuredPrefs.GetInt ("IsPetSlot2Busy");
		petSlot3 = ObscuredPrefs.GetInt ("IsPetSlot3Busy");
		petSlot4 = ObscuredPrefs.GetInt ("IsPetSlot4Busy");
		slot1Bought = ObscuredPrefs.GetInt ("IsSlot1Bought");
		slot2Bought = ObscuredPrefs.GetInt ("IsSlot2Bought");
		slot3Bought = ObscuredPrefs.GetInt ("IsSlot3Bought");
		slot4Bought = ObscuredPrefs.GetInt ("IsSlot4Bought");
		petSlotPrice = ObscuredPrefs.GetInt ("PetSlotPrice");
		petGems = ObscuredPrefs.GetInt("PetGems");
		petVIP = ObscuredPrefs.GetInt("PetVIP");


		// A stored price of zero falls back to 3000.
		if (petSlotPrice == 0) {
			petSlotPrice = 3000;
		}
	}
		
	IEnumerator AgeTimerAutoSave(float waitTime) {
		yield return new WaitForSeconds (waitTime);

		if (loadedLevel != 0 && loadedLevel != 1) {
			ObscuredPrefs.SetFloat ("Pet" + petToPlay + "AgeTimer", curPetAgeTimer);
			Debug.Log ("AutoSavedAgeTimer: " + curPetAgeTimer);
		}
		// Restarts itself by name, so the StopCoroutine("AgeTimerAutoSave") calls in LevelLoaded
		// can end the loop.
		StartCoroutine ("AgeTimerAutoSave", 10f);
	}

	void LevelLoaded(UnityEngine.SceneManagement.Scene level, UnityEngine.SceneManagement.LoadSceneMode mode){
		if (level.buildIndex != 0 && level.buildIndex != 1) {
			// Moving from one play scene to another skips this reload, which would otherwise throw
			// away time counted since the last autosave.
			if (isAgeTimerEnabled == false) {
				ageToSet = ObscuredPrefs.GetInt ("Pet" + petToPlay + "Age");
				curPetAgeTimer = ObscuredPrefs.GetFloat ("Pet" + petToPlay + "AgeTimer");
				// An erased slot stores a timer of 0, which is replaced here by a full 10800
				// seconds.
				if (curPetAgeTimer == 0) {
					curPetAgeTimer = 3 * 3600;
				}
				isAgeTimerEnabled = true;
				StopCoroutine ("AgeTimerAutoSave");
				StartCoroutine ("AgeTimerAutoSave", 10f);
				if (Application.platform == RuntimePlatform.WindowsEditor) {
					// loadedLevel still holds the previous scene's index here, because it is
					// updated last.
					Debug.Log ("Loaded level: " + loadedLevel);
				}
			}
			isPlayerDead = ObscuredPrefs.GetInt ("IsPlayer_" + petToPlay + " _Dead");
		} else {
			StopCoroutine ("AgeTimerAutoSave");
			// Only a running timer belongs to the pet in play; another slot may be chosen since.
			if (isAgeTimerEnabled == true) {
				ObscuredPrefs.SetFloat ("Pet" + petToPlay + "AgeTimer", curPetAgeTimer);
			}
			isAgeTimerEnabled = false;
			if (Application.platform == RuntimePlatform.WindowsEditor) {
				Debug.Log ("Age Timer Saved: " + curPetAgeTimer);
			}
		}
		loadedLevel = level.buildIndex;
	}
}
