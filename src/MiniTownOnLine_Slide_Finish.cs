/*
 * Tells the local player's pet to stop sliding when it reaches the slide's end.
 */
using UnityEngine;

public class MiniTownOnLine_Slide_Finish : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Player")
        {

            if (other.GetComponent<PhotonView>().isMine)
            {

                other.SendMessage("StopSlide", SendMessageOptions.RequireReceiver);

            }

        }

    }

}
