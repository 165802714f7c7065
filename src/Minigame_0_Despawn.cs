/*
 * Splashes and destroys each tomato that reaches this trigger and adds that tomato's points to the
 * manager's score.
 */
using UnityEngine;

public class Minigame_0_Despawn : MonoBehaviour {
	public Minigame_0_Manager minigame_0_Manager;
	public GameObject tomatoSplashPrefab;
	private int tomatoCounter;
	private int tomatoScore;
	
	void Start () {
		tomatoScore = 1;
	}
	
	private void OnTriggerEnter (Collider other) {
		Instantiate(tomatoSplashPrefab, other.transform.position, Quaternion.Euler(0, 180, 0));
		TomatoCounter();
		Destroy(other.gameObject);
	}
	
	private void TomatoCounter() {
		tomatoCounter++;
		// Points per tomato rise on every eleventh tomato, up to three: tomatoes 1 to 10 give 1,
		// the 11th raises it to 2, and the 22nd to 3, where it stays.
		if(tomatoCounter % 11 == 0 && tomatoScore < 3) {
			tomatoScore++;
		}
		
		minigame_0_Manager.Add_Score(tomatoScore);
	}
}
