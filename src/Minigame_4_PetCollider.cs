/*
 * On entering an Obstacle-tagged trigger it disables its own collider, so the hit is handled once,
 * then ends the run.
 */
using UnityEngine;

public class Minigame_4_PetCollider : MonoBehaviour {

	public Minigame_4_Manager minigame_4_Manager;
	
	void OnTriggerEnter(Collider other) 
	{
		if (other.tag == "Obstacle")
		{
			GetComponent<Collider>().enabled = false;
			
			minigame_4_Manager.Stop_Minigame();
		}
	}
}
