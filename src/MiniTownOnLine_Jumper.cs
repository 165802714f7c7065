using UnityEngine;

public class MiniTownOnLine_Jumper : MonoBehaviour {
	
	void Start () {
		
	}
	
    void OnTriggerEnter(Collider other) {

        // There is no tag check here, so every collider entering needs a PhotonView.
        if (other.GetComponent<PhotonView>().isMine) {

            other.SendMessage("Jumper_Trigger",SendMessageOptions.RequireReceiver);

        }

    }
	
}
