/*
 * Destroys its own game object destroyTime seconds after it starts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AutoDestroy : MonoBehaviour
{
	public float destroyTime;

	private void Start()
	{
		UnityEngine.Object.Destroy(base.gameObject, destroyTime);
	}
}
