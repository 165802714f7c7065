/*
 * Spawns the chosen pet and wires it up one frame per step. It reads the race from saved prefs,
 * loads that race's prefab, has it load data and gear, adds the controller, and then gives its
 * transform to the manager and the camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class Minigame_5_Spawner : MonoBehaviour {
	
	public Minigame_5_Manager minigame5Manager;
    public GameObject petPlayer;

	void Start () {
		
		StartCoroutine("SpawnPet");
		
	}
	
	private IEnumerator SpawnPet () {
		
		yield return 0;
		
		ObscuredString petRace = ObscuredPrefs.GetString("Pet"+PetData.petToPlay+"Race");
        petPlayer = Instantiate(Resources.Load("Prefabs/"+petRace+"_Prefab"), new Vector3 (0f,0f,-1f), Quaternion.Euler(0,0,0)) as GameObject;

        // Each yield of a number waits one frame, and the number itself does not matter.
        yield return 1;
        petPlayer.SendMessage("LoadPetData");

        yield return 2;
        petPlayer.SendMessage("LoadPetGear");

        yield return 3;
        petPlayer.AddComponent<Minigame_5_Pet_Controller>();

        yield return 4;
        minigame5Manager.playerTransform = petPlayer.transform;

        yield return 5;
        Camera.main.SendMessage("SetPlayer", petPlayer.transform, SendMessageOptions.RequireReceiver);

    }

}
