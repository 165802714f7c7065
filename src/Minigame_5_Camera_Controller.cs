/*
 * Follows the pet from above and behind, easing toward a point 8 units above it and 4 units back
 * on z once SetPlayer has supplied the target.
 */
using UnityEngine;

public class Minigame_5_Camera_Controller : MonoBehaviour {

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
			// With a factor of deltaTime times 4, each frame at 60 fps closes about 6.7% of the
			// remaining gap.
			cameraTransform.position = Vector3.Lerp(cameraTransform.position, new Vector3(playerTransform.position.x, playerTransform.position.y + 8, playerTransform.position.z - 4f), Time.deltaTime * 4);
		}
	}
}
