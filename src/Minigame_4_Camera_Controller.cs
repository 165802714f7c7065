/*
 * Follows the pet along z only, easing toward a point at x 0 and height 1 level with the pet.
 * Until the spawner's SetPlayer message arrives, Update does nothing.
 */
using UnityEngine;

public class Minigame_4_Camera_Controller : MonoBehaviour {

	private Transform playerTransform;
	private Transform cameraTransform;
	
	void SetPlayer(Transform player)
	{	
		cameraTransform = transform;
		playerTransform = player;
	}
	
	// Update is called once per frame
	void Update () {

		if (playerTransform != null)
		{
			cameraTransform.position = Vector3.Lerp(cameraTransform.position, new Vector3(0, 1, playerTransform.transform.position.z), Time.deltaTime * 32);
		}
	}
}
