/*
 * Builds the race scene one step per frame. It instantiates the pet prefab named by the selected
 * pet's saved race, tells the pet to load its data and gear, attaches the race controller, and
 * hands the pet's transform to the manager and the main camera. It then spawns four bots in lanes
 * at x -3, -1.5, 1.5 and 3 and registers each one in the manager's playerBot array, which
 * therefore needs at least four slots.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class Minigame_3_Spawner : MonoBehaviour {
	
	public Minigame_3_Manager minigame3Manager;
	
	public GameObject petPlayer;
	public GameObject[] botPlayer;

	// Use this for initialization
	void Start () {
		StartCoroutine("SpawnPet");
	}
	
	/// <summary>
	/// Each yield of an integer only waits one frame; the number itself has no effect.
	/// </summary>
	IEnumerator SpawnPet()
	{
		//1.
		yield return 0;
		
		ObscuredString petRace = ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Race");
		
		petPlayer = Instantiate(Resources.Load("Prefabs/" + petRace + "_Prefab"), new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0)) as GameObject;
		
		//2.
		yield return 1;
		petPlayer.SendMessage("LoadPetData");
		
		//3.
		yield return 2;
		petPlayer.SendMessage("LoadPetGear");
		
		//5.
		yield return 3;
		petPlayer.AddComponent<Minigame_3_Pet_Controller>();
		
		//6.
		yield return 4;
		// The manager's countdown sends StartWalking to this transform, so it has to be set before
		// the countdown finishes.
		minigame3Manager.playerTransform = petPlayer.transform;
		
		//7.
		yield return 5;
		Camera.main.SendMessage("SetPlayer", petPlayer.transform); 

		//8.
		yield return 6;
		botPlayer[0] = Instantiate(Resources.Load("Prefabs/Cat_Prefab_Bot"), new Vector3(-3, 0, 0), Quaternion.Euler(0, 0, 0)) as GameObject;
		minigame3Manager.playerBot[0] = botPlayer[0].transform;
		botPlayer[0].AddComponent<Minigame_3_Bot>();

		//9.
		yield return 7;
		botPlayer[1] = Instantiate(Resources.Load("Prefabs/Dog_Prefab_Bot"), new Vector3(-1.5f, 0, 0), Quaternion.Euler(0, 0, 0)) as GameObject;
		minigame3Manager.playerBot[1] = botPlayer[1].transform;
		botPlayer[1].AddComponent<Minigame_3_Bot>();
		
		//10.
		yield return 8;
		botPlayer[2] = Instantiate(Resources.Load("Prefabs/Cat_Prefab_Bot"), new Vector3(1.5f, 0, 0), Quaternion.Euler(0, 0, 0)) as GameObject;
		minigame3Manager.playerBot[2] = botPlayer[2].transform;
		botPlayer[2].AddComponent<Minigame_3_Bot>();
		
		//11.
		yield return 9;
		botPlayer[3] = Instantiate(Resources.Load("Prefabs/Dog_Prefab_Bot"), new Vector3(3, 0, 0), Quaternion.Euler(0, 0, 0)) as GameObject;
		minigame3Manager.playerBot[3] = botPlayer[3].transform;
		botPlayer[3].AddComponent<Minigame_3_Bot>();
	}
}
