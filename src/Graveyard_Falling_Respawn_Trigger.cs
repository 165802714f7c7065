/*
 * Returns the local player's pet to the graveyard point, the spot Graveyard_Area_Trigger moves the
 * camera to, after a fall.
 */
using UnityEngine;

public class Graveyard_Falling_Respawn_Trigger : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Player")
        {

            if (other.GetComponent<PhotonView>().isMine)
            {

                other.transform.position = new Vector3(-200f, 2f, 120f);

            }

        }

    }

}
