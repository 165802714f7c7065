/*
 * Ends minigame two the first time the pet's trigger meets an object tagged Obstacle. It disables
 * its own collider so that later contacts are ignored.
 */
using UnityEngine;

public class Minigame_2_PetCollider : MonoBehaviour
{
	public Minigame_2_Manager minigame_2_Manager;

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Obstacle")
		{
			GetComponent<Collider>().enabled = false;
			minigame_2_Manager.Stop_Minigame();
		}
	}
}
