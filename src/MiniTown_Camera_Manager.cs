/*
 * Keeps the camera chasing the pet: SetPlayer, which the spawn code reaches through SendMessage,
 * gives it a target, ZoomCamera steps a zoom level, and LateUpdate eases the camera toward an
 * offset picked by that level.
 */
using UnityEngine;

public class MiniTown_Camera_Manager : MonoBehaviour {

	private Transform pTransform; // player = pet transform
	private Transform cTransform; // camera  = camera transform
	
	private int zoomMode;
	
	void Start(){
		cTransform = transform;	
		zoomMode = 0;
	}
	
	void LateUpdate(){
		if (pTransform != null) {
			// Each level fixes a height and back distance; from -2 to 2 the camera drops from 8 to
			// 4 above the pet and closes from 4.5 to 2.3 behind.
			if (zoomMode == -2) {
				cTransform.position = Vector3.Lerp (cTransform.position, new Vector3 (pTransform.position.x, pTransform.position.y + 8, pTransform.position.z - 4.5f), Time.deltaTime * 4);
			}

			if (zoomMode == -1) {
				cTransform.position = Vector3.Lerp (cTransform.position, new Vector3 (pTransform.position.x, pTransform.position.y + 7, pTransform.position.z - 4), Time.deltaTime * 4);
			} else if (zoomMode == 0) {
				cTransform.position = Vector3.Lerp (cTransform.position, new Vector3 (pTransform.position.x, pTransform.position.y + 6, pTransform.position.z - 3.5f), Time.deltaTime * 4);
			} else if (zoomMode == 1) {
				cTransform.position = Vector3.Lerp (cTransform.position, new Vector3 (pTransform.position.x, pTransform.position.y + 5, pTransform.position.z - 2.9f), Time.deltaTime * 4);
			} else if (zoomMode == 2) {
				cTransform.position = Vector3.Lerp (cTransform.position, new Vector3 (pTransform.position.x, pTransform.position.y + 4, pTransform.position.z - 2.3f), Time.deltaTime * 4);
			}
		}
	}
	
	void SetPlayer (Transform pPet){
		pTransform = pPet;
	}
	
	void ZoomCamera (int zoom){
		// Steps add up and are then clamped, so +1 at level 2 gives 3, which is held at 2.
		zoomMode += zoom;
		zoomMode = Mathf.Clamp (zoomMode, -2, 2);
	}
}
