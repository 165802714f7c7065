/*
 * Sends any collider tagged Player that enters this trigger back to one fixed point.
 */
using UnityEngine;

public class Falling_Respawn_Trigger_OffLine : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            other.transform.position = new Vector3(-2.0f, 2.0f, 130.0f);
        }
    }
}
