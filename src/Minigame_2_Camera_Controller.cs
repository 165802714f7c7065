/*
 * Keeps the camera easing toward a point 3 units above and 3.2 units behind the pet passed in
 * through SetPlayer, at x 0. The blend factor of deltaTime times 32 closes about half the gap per
 * frame at 60 fps.
 */
using UnityEngine;

public class Minigame_2_Camera_Controller : MonoBehaviour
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
