/*
 * Puts the local player's own pet back at one fixed spot whenever it falls into this trigger
 * volume.
 */
using UnityEngine;

public class Falling_Respawn_Trigger : MonoBehaviour {
	
    void OnTriggerEnter(Collider other) {

        if (other.tag == "Player") {

            if (other.GetComponent<PhotonView>().isMine) {
			    
				other.transform.position = new Vector3(-2f,2f,130f);
			    
			}

		}
		
	}
	
}
