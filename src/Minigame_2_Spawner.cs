/*
 * Creates the player pet for minigame two at the origin from the prefab of PetData.petToPlay's
 * stored race, waiting a frame between steps. It loads the pet's data and gear, adds the steering
 * controller, gives the transform to the manager, parents the obstacle trigger to the pet and
 * tells the main camera to follow it.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class Minigame_2_Spawner : MonoBehaviour
{
	public Minigame_2_Manager minigame2Manager;
	public Transform petCollider;
	public GameObject petPlayer;

	void Start()
	{
		StartCoroutine("SpawnPet");
	}

	IEnumerator SpawnPet()
	{
		yield return 0;
		ObscuredString petRace = ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Race");
		petPlayer = Instantiate(Resources.Load("Prefabs/" + petRace + "_Prefab"), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.Euler(0, 0, 0)) as GameObject;

		yield return 1;
		petPlayer.SendMessage("LoadPetData");

		yield return 2;
		petPlayer.SendMessage("LoadPetGear");

		yield return 3;
		petPlayer.AddComponent<Minigame_2_Pet_Controller>();

		yield return 4;
		minigame2Manager.playerTransform = petPlayer.transform;

		yield return 5;
		petCollider.SetParent(petPlayer.transform);
		// With RequireReceiver, Unity logs an error if nothing on the main camera handles
		// SetPlayer.
		Camera.main.SendMessage("SetPlayer", petPlayer.transform, SendMessageOptions.RequireReceiver);
	}
}
