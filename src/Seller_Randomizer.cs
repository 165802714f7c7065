/*
 * At Start, puts the cat fur texture numbered by fur, set in the Inspector, on this seller's
 * skinned mesh.
 */
using UnityEngine;

public class Seller_Randomizer : MonoBehaviour {
	public int fur;
	
	// Use this for initialization
	void Start () {
		GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("Fur/Fur_Cat_" + fur));
	}
}
