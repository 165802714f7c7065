/*
 * Once the client joins a network room, this spawns the local player's pet over the network. The
 * prefab path is built from the selected pet's saved race. The pet is then linked to the main
 * camera and the UI and announced in chat, and the online player count refreshes every five
 * seconds.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MiniTownOnLine_Spawner : MonoBehaviour
{
	public MiniTownOnLine_UI mGUI;

	private void Start()
	{
		if (mGUI == null)
		{
			mGUI = GetComponent<MiniTownOnLine_UI>();
		}
	}

	private void OnJoinedRoom()
	{
		SpawnPet();
		// UpdatePlayersAmount is invoked by name, so renaming it silently stops the count; the
		// first call comes after 0.2 s, then every 5 s.
		InvokeRepeating("UpdatePlayersAmount", 0.2f, 5f);
	}

	private void SpawnPet()
	{
		// The branch picks only the spawn point: a dead player (1) in the online town scene starts
		// at (-200, 2, 120); 0 and any other value start at (-2, 2, 130).
		if (PetData.isPlayerDead == 0)
		{
			GameObject pet = PhotonNetwork.Instantiate("Prefabs/" + ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Race") + "_Prefab_OnLine", new Vector3(-2f, 2f, 130f), Quaternion.identity, 0);
			pet.AddComponent<MultiplayerPet_Controller>();
			pet.SendMessage("LoadPetData");
			Camera.main.SendMessage("AssignPlayerTransform", pet.transform);
			mGUI.onlinePet = pet;
			mGUI.Announce_New_Player(ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Name"));
			mGUI.SendMessage("SetFlyButton");
		}
		else if (PetData.isPlayerDead == 1 && SceneManager.GetActiveScene().name == "03_MiniTown_OnLine")
		{
			GameObject pet = PhotonNetwork.Instantiate("Prefabs/" + ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Race") + "_Prefab_OnLine", new Vector3(-200f, 2f, 120f), Quaternion.identity, 0);
			pet.AddComponent<MultiplayerPet_Controller>();
			pet.SendMessage("LoadPetData");
			Camera.main.SendMessage("AssignPlayerTransform", pet.transform);
			mGUI.onlinePet = pet;
			mGUI.Announce_New_Player(ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Name"));
			mGUI.SendMessage("SetFlyButton");
		}
		else
		{
			GameObject pet = PhotonNetwork.Instantiate("Prefabs/" + ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Race") + "_Prefab_OnLine", new Vector3(-2f, 2f, 130f), Quaternion.identity, 0);
			pet.AddComponent<MultiplayerPet_Controller>();
			pet.SendMessage("LoadPetData");
			Camera.main.SendMessage("AssignPlayerTransform", pet.transform);
			mGUI.onlinePet = pet;
			mGUI.Announce_New_Player(ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Name"));
			mGUI.SendMessage("SetFlyButton");
		}
	}

	private void UpdatePlayersAmount()
	{
		mGUI.UpdatePlayersOnLine();
	}
}
