/*
 * Ends the run through the manager when an object tagged Player enters this trigger.
 */
using UnityEngine;

public class Minigame_4_Finish : MonoBehaviour {

	public Minigame_4_Manager minigame4Manager;

	void OnTriggerEnter(Collider other) 
	{
		if (other.tag == "Player")
		{
			minigame4Manager.Stop_Minigame();			
		}	
	}
}
