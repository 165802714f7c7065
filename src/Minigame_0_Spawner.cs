/*
 * Spawns the player's pet for the tomato minigame from a prefab chosen by the saved race of the
 * pet in play, then loads its data and gear, adds the player controller, and hands its transform
 * to the manager for aiming and to the tomato catcher as its parent.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
	
public class Minigame_0_Spawner : MonoBehaviour {
	public Minigame_0_Manager minigame0Manager;
	public Transform tomatoCatcher;
	
	public GameObject petPlayer;
	
	// Use this for initialization
	void Start () {
		StartCoroutine("SpawnPet");
	}
	
	IEnumerator SpawnPet() {
		// Each yield of a number only waits one frame, whatever the number, so the six steps run
		// on successive frames.
		yield return 0; //--------------------------------------------
		ObscuredString petRace = ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Race");
		petPlayer = Instantiate(Resources.Load("Prefabs/" + petRace + "_Prefab"), new Vector3(0f, 1f, -5f), Quaternion.Euler(0f, 180f, 0f)) as GameObject;
		
		yield return 1; //--------------------------------------------
		petPlayer.SendMessage("LoadPetData");
		
		yield return 2; //--------------------------------------------
		petPlayer.SendMessage("LoadPetGear");
		
		yield return 3; //--------------------------------------------
		petPlayer.AddComponent<SP_PetController>();
		
		yield return 4; //--------------------------------------------
		minigame0Manager.playerTransform = petPlayer.transform;
		
		yield return 5; //--------------------------------------------
		tomatoCatcher.SetParent(petPlayer.transform);
	}
}
