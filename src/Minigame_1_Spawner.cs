/*
 * Builds the player pet for minigame one from the prefab of PetData.petToPlay's stored race. It
 * has the pet load its data and gear, adds the jump controller, then gives the transform to the
 * manager and parents the shared trigger collider to it.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class Minigame_1_Spawner : MonoBehaviour
{
	public Minigame_1_Manager minigame1Manager;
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
		petPlayer = Instantiate(Resources.Load("Prefabs/" + petRace + "_Prefab"), new Vector3(4.7f, 0.12f, 0.0f), Quaternion.Euler(0, 270, 0)) as GameObject;

		yield return 1;
		petPlayer.SendMessage("LoadPetData");

		yield return 2;
		petPlayer.SendMessage("LoadPetGear");

		yield return 3;
		petPlayer.AddComponent<Minigame_1_Pet_Controller>();

		yield return 4;
		minigame1Manager.playerTransform = petPlayer.transform;

		yield return 5;
		petCollider.SetParent(petPlayer.transform);

		yield return 6;
		// Every step waits one frame, so the controller added earlier exists by the time its
		// collider field is set here.
		petPlayer.GetComponent<Minigame_1_Pet_Controller>().petCollider = petCollider.GetComponent<Collider>();
	}
}
