/*
 * Keeps the camera easing toward a point 3 units above and 3.2 units behind the transform passed
 * in through SetPlayer, centered on x 0. Until that message arrives the camera stays where it is.
 */
using UnityEngine;

public class Minigame_3_Camera_Controller : MonoBehaviour
{
	private Transform playerTransform, cameraTransform;

	void SetPlayer(Transform player)
	{
		cameraTransform = transform;
		playerTransform = player;
	}

	void Update()
	{
		if (playerTransform != null)
		{
			cameraTransform.position = Vector3.Lerp(cameraTransform.position, new Vector3(0.0f, playerTransform.transform.position.y + 3.0f, playerTransform.transform.position.z - 3.2f), Time.deltaTime * 32);
		}
	}
}
