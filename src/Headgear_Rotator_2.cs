/*
 * Spins the object about the world Y axis at rotationSpeed degrees per second, whatever its tilt.
 */
using UnityEngine;

public class Headgear_Rotator_2 : MonoBehaviour
{
    public float rotationSpeed;

	void LateUpdate ()
    {
        this.transform.Rotate(0, rotationSpeed * Time.deltaTime, 0, Space.World);
    }

}
