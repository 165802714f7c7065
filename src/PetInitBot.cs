/*
 * Dresses a bot pet with randomly chosen fur and gear, based on the race set in the public petRace
 * field. Start caches the transform, starts the fur and gear coroutines in the same frame, and
 * then caches the Animator. Every fur, hat, glasses, wings, trail, cloth and socks index is drawn
 * with Random.Range, so bots differ from each other and from one load to the next. Unlike the
 * player loader, it reads no prefs and spawns no collar. Public methods toggle trail emission, and
 * private ones set the animator's Moving flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PetInitBot : MonoBehaviour
{
	/// <summary>
	/// Only the exact strings "Cat" and "Dog" are handled; any other value skips the fur texture
	/// and the slot lookups.
	/// </summary>
	public string petRace;

	//Animal's pet transform
	private Transform petTransform;

	//Animal's head transform
	public Transform headTransform;

	//Animal's eyes transform
	public Transform eyesTransform;

	//Animal's spine transform
	public Transform spineTransform;

	//Animal's hat
	private GameObject hat;

	//Animal's glasses
	private GameObject glasses;

	//Animal's wings
	private GameObject wings;

	//Animal's trail
	public GameObject trail;

	//Animal's trail particles
	public ParticleSystem trailParticles;

	//The animator
	private Animator m_Animator;

	// Use this for initialization
	void Start()
	{
		//Contains the main transform of the player
		petTransform = transform;

		// petTransform is assigned first because the gear coroutine uses it. Each coroutine runs
		// up to its first yield here, and then the two advance one step per frame, interleaved.
		LoadPetData();
		LoadPetGear();

		m_Animator = GetComponent<Animator>();
	}

	//Entrance definition for loading player data
	void LoadPetData()
	{
		StartCoroutine("LoadPetDataThread");
	}

	void LoadPetGear()
	{
		StartCoroutine("LoadPetGearThread");
	}

	//Loads player data
	IEnumerator LoadPetDataThread()
	{
		if (petRace == "Cat")
		{
			yield return 0;
			// Integer Random.Range excludes its upper bound, so a cat gets fur 0 to 8 and a dog
			// gets 0 to 4; a roll of 3 on a cat loads "Fur/Fur_Cat_3".
			int petFur = Random.Range(0, 9);
			//assign fur texture
			yield return 1;
			GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("Fur/Fur_" + petRace + "_" + petFur));
		}
		else if (petRace == "Dog")
		{
			yield return 0;
			int petFur = Random.Range(0, 5);
			//assign fur texture
			yield return 1;
			GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("Fur/Fur_" + petRace + "_" + petFur));
		}
	}

	IEnumerator LoadPetGearThread()
	{
		yield return 0;
		//Locate the equipment holders in game
		if (petRace == "Cat")
		{       //If the pet is a cat then do
			// Slots are found the same way as in the player loader, except that no neck slot is
			// needed because bots get no collar.
			if (headTransform == null)
			{
				headTransform = petTransform.Find("cu_cat_spine/cu_cat_spine1/cu_cat_spine2/cu_cat_neck0/cu_cat_neck1/cu_cat_head/headSlot");
			}
			if (eyesTransform == null)
			{
				eyesTransform = petTransform.Find("cu_cat_spine/cu_cat_spine1/cu_cat_spine2/cu_cat_neck0/cu_cat_neck1/cu_cat_head/eyesSlot");
			}
			if (spineTransform == null)
			{
				spineTransform = petTransform.Find("cu_cat_spine/cu_cat_spine1/spineSlot");
			}
		}
		else if (petRace == "Dog")
		{     //If the pet is a dog then do
			if (headTransform == null)
			{
				headTransform = petTransform.Find("cu_puppy_spine/cu_puppy_spine1/cu_puppy_spine2/cu_puppy_neck0/cu_puppy_neck1/cu_puppy_head/headSlot");
			}
			if (eyesTransform == null)
			{
				eyesTransform = petTransform.Find("cu_puppy_spine/cu_puppy_spine1/cu_puppy_spine2/cu_puppy_neck0/cu_puppy_neck1/cu_puppy_head/eyesSlot");
			}
			if (spineTransform == null)
			{
				spineTransform = petTransform.Find("cu_puppy_spine/cu_puppy_spine1/spineSlot");
			}
		}

		yield return 1;

		//Equip gear
		if (hat == null)
		{
			// The index ranges, upper bound excluded, are hat 0 to 26, glasses 0 to 6, wings 0 to
			// 10, trail 0 to 12, cloth 0 to 23 and socks 0 to 8.
			hat = Instantiate(Resources.Load("Prefabs/Hats/Hat_" + Random.Range(0, 27)), headTransform.position, headTransform.rotation) as GameObject;
			hat.transform.SetParent(headTransform);
		}
		else
		{
			Destroy(hat);
			// A replacement draws a fresh random index, so it can differ from the destroyed one.
			hat = Instantiate(Resources.Load("Prefabs/Hats/Hat_" + Random.Range(0, 27)), headTransform.position, headTransform.rotation) as GameObject;
			hat.transform.SetParent(headTransform);
		}

		yield return 2;

		if (glasses == null)
		{
			glasses = Instantiate(Resources.Load("Prefabs/Glasses/Glasses_" + Random.Range(0, 7)), eyesTransform.position, eyesTransform.rotation) as GameObject;
			glasses.transform.SetParent(eyesTransform);
		}
		else
		{
			Destroy(glasses);
			glasses = Instantiate(Resources.Load("Prefabs/Glasses/Glasses_" + Random.Range(0, 7)), eyesTransform.position, eyesTransform.rotation) as GameObject;
			glasses.transform.SetParent(eyesTransform);
		}

		yield return 3;

		if (wings == null)
		{
			wings = Instantiate(Resources.Load("Prefabs/Wings/Wings_" + Random.Range(0, 11)), spineTransform.position, spineTransform.rotation) as GameObject;
			wings.transform.SetParent(spineTransform);
		}
		else
		{
			Destroy(wings);
			wings = Instantiate(Resources.Load("Prefabs/Wings/Wings_" + Random.Range(0, 11)), spineTransform.position, spineTransform.rotation) as GameObject;
			wings.transform.SetParent(spineTransform);
		}

		yield return 4;

		if (trail == null)
		{
			trail = Instantiate(Resources.Load("Prefabs/Trails/Trail_" + Random.Range(0, 13)), new Vector3(petTransform.position.x, petTransform.position.y + 0.3f, petTransform.position.z), petTransform.rotation) as GameObject;
			trail.transform.SetParent(petTransform);

			// A trail with index 0 keeps no ParticleSystem reference, which makes SetTrailOn and
			// SetTrailOff no-ops for it.
			if (trail.name != "Trail_0(Clone)")
			{
				trailParticles = trail.GetComponent<ParticleSystem>();
				SetTrailOff();
			}

		}
		else
		{
			Destroy(trail);
			trail = Instantiate(Resources.Load("Prefabs/Trails/Trail_" + Random.Range(0, 13)), new Vector3(petTransform.position.x, petTransform.position.y + 0.3f, petTransform.position.z), petTransform.rotation) as GameObject;
			trail.transform.SetParent(petTransform);

			if (trail.name != "Trail_0(Clone)")
			{
				trailParticles = trail.GetComponent<ParticleSystem>();
				SetTrailOff();
			}
		}

		// Cloth and socks are applied as textures on the body material, each with an independent
		// random index.
		yield return 5;

		//Equip outfit
		GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_ClothTex", Resources.Load<Texture>("Clothes/Cloth_" + Random.Range(0, 24)));
		GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_SocksTex", Resources.Load<Texture>("Socks/Socks_" + Random.Range(0, 9)));
	}

	public void SetTrailOn()
	{
		//If the parent trail set it on (activate it)
		if (trailParticles != null)
		{
			// When a particle trail is stored, this turns its emission on, and it leaves it
			// unchanged if already on.
			ParticleSystem.EmissionModule em = trailParticles.emission;
			if (em.enabled != true)
			{
				em.enabled = true;
			}
		}
	}

	public void SetTrailOff()
	{
		//If the parent trail set it off (deactivate it)
		if (trailParticles != null)
		{
			ParticleSystem.EmissionModule em = trailParticles.emission;
			if (em.enabled != false)
			{
				em.enabled = false;
			}
		}
	}

	void SetAnimationRun()
	{
		// This relies on m_Animator having been cached in Start and only sets the Moving bool;
		// SetAnimationIdle clears it again.
		m_Animator.SetBool("Moving", true);
	}

	void SetAnimationIdle()
	{
		m_Animator.SetBool("Moving", false);
	}
}
