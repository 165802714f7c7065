/*
 * The first non-Player collider to touch the catcher ends the game: it is splashed and destroyed,
 * and the manager is stopped.
 */
using UnityEngine;

public class Minigame_0_TomatoCatcher : MonoBehaviour {
	public Minigame_0_Manager minigame_0_Manager;
	public GameObject tomatoSplashPrefab;
	
	private void OnTriggerEnter (Collider other) {
		if(other.tag != "Player") {
			Instantiate(tomatoSplashPrefab, other.transform.position, Quaternion.Euler(0, 180, 0));
			// Turning off this collider keeps a second tomato from calling Stop_Minigame again.
			GetComponent<Collider>().enabled = false;
			Destroy(other.gameObject);
			minigame_0_Manager.Stop_Minigame();
		}
	}
}
