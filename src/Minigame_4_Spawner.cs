/*
 * Builds the run scene one frame at a time: pet at (-2.5, 0, 1.5), then its data and gear, the run
 * controller, and its transform handed to the manager and the camera. Finally it parents petColl
 * to the pet, so that collider travels with it.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class Minigame_4_Spawner : MonoBehaviour {
	
	public Minigame_4_Manager minigame4Manager;
	
	public GameObject petPlayer;

	public Collider petColl;
	
	// Use this for initialization
	void Start () {
		StartCoroutine("SpawnPet");
	}
	
	IEnumerator SpawnPet()
	{
		//1.
		yield return 0;
		
		ObscuredString petRace = ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Race");
		
		petPlayer = Instantiate(Resources.Load("Prefabs/" + petRace + "_Prefab"), new Vector3(-2.5f, 0, 1.5f), Quaternion.Euler(0, 0, 0)) as GameObject;
		
		//2.
		yield return 1;
		petPlayer.SendMessage("LoadPetData");
		
		//3.
		yield return 2;
		petPlayer.SendMessage("LoadPetGear");
		
		//5.
		yield return 3;
		petPlayer.AddComponent<Minigame_4_Pet_Controller>();
		
		//6.
		yield return 4;
		minigame4Manager.playerTransform = petPlayer.transform;
		
		//7.
		yield return 5;
		Camera.main.SendMessage("SetPlayer", petPlayer.transform); 
		
		//8.
		yield return 6;
		
		// SetParent keeps the world position by default, so the collider keeps its current offset
		// from the pet.
		petColl.transform.SetParent(petPlayer.transform);
	}
}
