using UnityEngine;

public class MiniTownOnLine_Jumper : MonoBehaviour {
	
	void Start () {
		
	}
	
    void OnTriggerEnter(Collider other) {

        // Pets are tagged "Player" and carry a PhotonView; only the local player's own pet is lifted.
        if (other.tag == "Player" && other.GetComponent<PhotonView>().isMine) {

            other.SendMessage("Jumper_Trigger",SendMessageOptions.RequireReceiver);

        }

    }
	
}
