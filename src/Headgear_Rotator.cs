/*
 * Spins the object about its own local Y axis at rotationSpeed degrees per second.
 */
using UnityEngine;

public class Headgear_Rotator : MonoBehaviour
{
    public float rotationSpeed;

	void LateUpdate ()
    {
        this.transform.Rotate(0, rotationSpeed * Time.deltaTime, 0, Space.Self);
	}

}
