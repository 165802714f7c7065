/*
 * When a Ball-tagged object enters, it spawns the sparks effect at the ball's position, destroys
 * the ball, and messages the manager to spawn a new ball and to add score and time.
 */
using UnityEngine;

public class Minigame_5_Hole : MonoBehaviour {
	
	public Minigame_5_Manager minigame5manager;

	public GameObject sparks;

	void OnTriggerEnter(Collider other) 
	{
		if (other.tag == "Ball")
		{
			Instantiate(sparks, other.transform.position, Quaternion.identity);
			Destroy(other.gameObject);

			minigame5manager.SendMessage("SpawnBall");
			minigame5manager.SendMessage("AddScoreAndTime");
		}	
	}
}
