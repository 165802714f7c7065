/*
 * Moves the tomato forward at the speed the manager sends through SetSpeed and keeps its blob
 * shadow under it on a fixed z plane.
 */
using UnityEngine;

public class Minigame_0_Tomato : MonoBehaviour {
	private Transform tomatoTransform;
	public Transform blobShadow;
	public float tomatoSpeed;
	
	// Use this for initialization
	void Start () {
		tomatoTransform = GetComponent<Transform>();
	}
	
	void FixedUpdate () {
		tomatoTransform.Translate(Vector3.forward * tomatoSpeed * Time.deltaTime);
		
		blobShadow.position = new Vector3(tomatoTransform.position.x, tomatoTransform.position.y, -4.51f);
	}
	
	private void SetSpeed(float speed) {
		tomatoSpeed = speed;
	}
}
