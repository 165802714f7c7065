/*
 * Spins the arrow about its vertical axis while isGameStarted is set, and each pass through the
 * object named arrowSpeedIncrease adds 5 points.
 */
using UnityEngine;

public class Minigame_1_Arrow : MonoBehaviour {
	private Transform arrowTransform;
	public Minigame_1_Manager minigame_1_Manager;
	
	public float arrowSpeed;
	public bool isGameStarted;
	
	//===============================================================//
	//private		void 	Start						()
	//private		void 	FixedUpdate					()
	//private		void 	OnTriggerEnter				(Collider other)
	//===============================================================//
	
	private void Start() {
		arrowTransform = transform;
		arrowSpeed = 60f;
	}
	
	private void FixedUpdate() {
		if(isGameStarted) {
			arrowTransform.Rotate(Vector3.up * arrowSpeed * Time.deltaTime);
		}
	}
	
	private void OnTriggerEnter (Collider other) {
		if(other.name == "arrowSpeedIncrease" && isGameStarted) {
			minigame_1_Manager.Add_Score(5);
			// Speed starts at 60 degrees per second and grows by 20 per hit until it reaches 220:
			// 60, 80 and so on up to 220 after eight hits.
			if(arrowSpeed < 220) {
				arrowSpeed += 20;
			}
		}
	}
}
