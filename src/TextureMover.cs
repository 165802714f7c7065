/*
 * Scrolls the material's texture sideways, offset Time.time times speed, after resetting it to
 * zero.
 */
using UnityEngine;

public class TextureMover : MonoBehaviour
{
	public float speed;

	void Start() 
	{
        GetComponent<Renderer> ().material.mainTextureOffset = new Vector2(0f, 0f);
    }

	void Update()
	{
        GetComponent<Renderer> ().material.mainTextureOffset = new Vector2(Time.time * speed, 0f);
	}
}
