/*
 * Builds the player's pet in the single-player town: a coroutine spawns the prefab for the chosen
 * pet's saved race, makes it load its data and gear, adds the controller, hands it to the town,
 * camera and shop managers, then records that first play is done.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class SP_SpawnManager : MonoBehaviour {

	private GameObject petPlayer;
	
	public MiniTownFashionShopManager shopManager;
	public MiniTownVIPStoreManager vipStoreManager;
	public MiniTownManager mManager;
	
	void Start () {
		Time.timeScale = 1;
		if (mManager == null) {
			mManager = GetComponent<MiniTownManager>();
		}
		StartCoroutine ("SpawnPet");
	}
	
	IEnumerator SpawnPet () {
		// Waiting a frame lets the scene's other objects start before the pet is built.
		yield return 0;
		ObscuredString petRace = ObscuredPrefs.GetString ("Pet" + PetData.petToPlay + "Race");
		petPlayer = Instantiate (Resources.Load("Prefabs/" + petRace + "_Prefab"), new Vector3 (-2f, 2f, 130f), Quaternion.Euler (0f, 0f, 0f)) as GameObject;
		// Each numbered yield waits one frame; the number itself has no effect.
		yield return 1;
		
		// RequireReceiver logs an error if nothing on the pet handles LoadPetData.
		petPlayer.SendMessage ("LoadPetData", SendMessageOptions.RequireReceiver);

		yield return 2;

		petPlayer.SendMessage ("LoadPetGear", SendMessageOptions.RequireReceiver);

		yield return 3;

		petPlayer.AddComponent <SP_PetController> ();

		yield return 4;

		mManager.petPlayer = petPlayer;

		yield return 5;

		mManager.SendMessage ("SetFlyButton");

		yield return 6;

		Camera.main.SendMessage ("SetPlayer", petPlayer.transform, SendMessageOptions.RequireReceiver);

		yield return 7;

		shopManager.playerPet = petPlayer;

		yield return 8;

		vipStoreManager.playerPet = petPlayer;

		yield return 9;

		PetData.firstPlay = 1;
		ObscuredPrefs.SetInt ("FirstPlay", 1);
	}
}
