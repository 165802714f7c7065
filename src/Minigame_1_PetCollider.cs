/*
 * Ends minigame one when an object named Arrow enters the pet's trigger. Both colliders are
 * disabled first, so the same hit cannot call Stop_Minigame again.
 */
using UnityEngine;

public class Minigame_1_PetCollider : MonoBehaviour
{
	public Minigame_1_Manager minigame_1_Manager;

	void OnTriggerEnter(Collider other)
	{
		if (other.name == "Arrow")
		{
			GetComponent<Collider>().enabled = false;
			other.GetComponent<Collider>().enabled = false;
			minigame_1_Manager.Stop_Minigame();
		}
	}
}
