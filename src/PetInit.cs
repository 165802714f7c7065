/*
 * Dresses the player's pet using values saved in ObscuredPrefs under keys that end in
 * PetData.petToPlay. LoadPetData and LoadPetGear each start a coroutine by name. The data
 * coroutine picks the fur material and texture, then renames the object. The gear coroutine finds
 * the attachment bones for the saved race, spawns hat, glasses, wings, trail and collar prefabs as
 * children, and sets the cloth and socks textures. Gear loading reads petTransform, so Start must
 * have run first. Loading gear again replaces each accessory held in the fields, and SetTrailOn
 * and SetTrailOff toggle the trail's particle emission.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class PetInit : MonoBehaviour
{
	//Animal's pet transform
	private Transform petTransform;

	//Animal's head transform
	public Transform headTransform;

	//Animal's eyes transform
	public Transform eyesTransform;

	//Animal's spine transform
	public Transform spineTransform;

	//Animal's neck transform
	public Transform neckTransform;

	//Animal's hat
	private GameObject hat;

	//Animal's glasses
	private GameObject glasses;

	//Animal's wings
	public GameObject wings;

	//Animal's trail
	private GameObject trail;

	//Animal's collar
	private GameObject collar;

	//Animal's trail particles
	private ParticleSystem trailParticles;

	// Use this for initialization
	void Start()
	{
		//Contains the main transform of the player
		petTransform = transform;

	}

	//Entrance definition for loading pet data
	void LoadPetData()
	{
		StartCoroutine("LoadPetDataThread");
	}

	void LoadPetGear()
	{
		StartCoroutine("LoadPetGearThread");
	}

	/// <summary>
	/// Each yield of a plain number only waits one frame, because Unity ignores the yielded value,
	/// so the reads and material changes here are spread over several frames.
	/// </summary>
	IEnumerator LoadPetDataThread()
	{
		//Load Prefs
		ObscuredInt cloth0 = ObscuredPrefs.GetInt("ClothToUse_PetSlot_" + PetData.petToPlay);
		// The keys embed the slot, so with petToPlay at 2 these read "ClothToUse_PetSlot_2" and
		// "Pet2Fur".
		ObscuredInt petFur = ObscuredPrefs.GetInt("Pet" + PetData.petToPlay + "Fur");

		yield return 0;

		//Get pet race from prefs
		ObscuredString petRace = ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Race");

		yield return 1;

		//Assign fur material
		if (cloth0 == 0)
		{
			// Cloth index 0 picks the plain fur material and any other index picks the cloth
			// variant, so race "Cat" with cloth 3 loads "Materials/Fur/Cat_Fur_Cloth".
			GetComponentInChildren<SkinnedMeshRenderer>().material = Resources.Load<Material>("Materials/Fur/" + petRace + "_Fur");
		}
		else
		{
			GetComponentInChildren<SkinnedMeshRenderer>().material = Resources.Load<Material>("Materials/Fur/" + petRace + "_Fur_Cloth");
		}

		// The material is replaced before the fur texture is set, because a texture set first
		// would stay on the material that then gets swapped out; race "Dog" with fur 4 loads
		// "Fur/Fur_Dog_4".
		yield return 2;

		//Assign fur texture
		GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("Fur/Fur_" + petRace + "_" + petFur));

		yield return 3;

		// The object name becomes "Player_" followed by the name saved for this slot.
		gameObject.name = "Player_" + ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Name");    //Assign the player his name

	}

	/// <summary>
	/// Rebuilds all worn gear for the current slot; it uses petTransform, so it depends on Start
	/// having assigned it.
	/// </summary>
	IEnumerator LoadPetGearThread()
	{
		//Get pet race from prefs
		ObscuredString petRace = ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Race");

		//Load Prefs
		ObscuredInt cloth0 = ObscuredPrefs.GetInt("ClothToUse_PetSlot_" + PetData.petToPlay);
		ObscuredInt socks0 = ObscuredPrefs.GetInt("SocksToUse_PetSlot_" + PetData.petToPlay);

		yield return 0;

		//Locate the equipment holders in game
		if (petRace == "Cat")
		{       //If the pet is a cat then do
			// A slot is looked up only while it is unassigned, so a transform set in the Inspector
			// takes precedence; these paths follow the cat rig bone chain.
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
			if (neckTransform == null)
			{
				neckTransform = petTransform.Find("cu_cat_spine/cu_cat_spine1/cu_cat_spine2/cu_cat_neck0/cu_cat_neck1");
			}
		}
		else if (petRace == "Dog")
		{     //If the pet is a dog then do
			// The dog uses the same slot names under the puppy bone chain; a race other than "Cat"
			// or "Dog" leaves every unassigned slot unset.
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
			if (neckTransform == null)
			{
				neckTransform = petTransform.Find("cu_puppy_spine/cu_puppy_spine1/cu_puppy_spine2/cu_puppy_neck0/cu_puppy_neck1");
			}
		}

		yield return 1;

		//Equip gear
		if (hat == null)
		{
			// The hat index comes from prefs, so index 5 loads "Prefabs/Hats/Hat_5". It is spawned
			// at the head slot's pose and then parented there so it follows the head's animation.
			hat = Instantiate(Resources.Load("Prefabs/Hats/Hat_" + ObscuredPrefs.GetInt("HatToUse_PetSlot_" + PetData.petToPlay)), headTransform.position, headTransform.rotation) as GameObject;
			hat.transform.SetParent(headTransform);
		}
		else
		{
			// Any existing hat is destroyed before the new one is spawned, so repeated loads
			// replace it instead of stacking copies; glasses, wings and trail follow the same
			// pattern.
			Destroy(hat);
			hat = Instantiate(Resources.Load("Prefabs/Hats/Hat_" + ObscuredPrefs.GetInt("HatToUse_PetSlot_" + PetData.petToPlay)), headTransform.position, headTransform.rotation) as GameObject;
			hat.transform.SetParent(headTransform);
		}

		yield return 2;

		if (glasses == null)
		{
			glasses = Instantiate(Resources.Load("Prefabs/Glasses/Glasses_" + ObscuredPrefs.GetInt("GlassesToUse_PetSlot_" + PetData.petToPlay)), eyesTransform.position, eyesTransform.rotation) as GameObject;
			glasses.transform.SetParent(eyesTransform);
		}
		else
		{
			Destroy(glasses);
			glasses = Instantiate(Resources.Load("Prefabs/Glasses/Glasses_" + ObscuredPrefs.GetInt("GlassesToUse_PetSlot_" + PetData.petToPlay)), eyesTransform.position, eyesTransform.rotation) as GameObject;
			glasses.transform.SetParent(eyesTransform);
		}

		yield return 3;

		if (wings == null)
		{
			// Wings hang from the spine slot rather than the head.
			wings = Instantiate(Resources.Load("Prefabs/Wings/Wings_" + ObscuredPrefs.GetInt("WingsToUse_PetSlot_" + PetData.petToPlay)), spineTransform.position, spineTransform.rotation) as GameObject;
			wings.transform.SetParent(spineTransform);
		}
		else
		{
			Destroy(wings);
			wings = Instantiate(Resources.Load("Prefabs/Wings/Wings_" + ObscuredPrefs.GetInt("WingsToUse_PetSlot_" + PetData.petToPlay)), spineTransform.position, spineTransform.rotation) as GameObject;
			wings.transform.SetParent(spineTransform);
		}

		yield return 4;

		if (trail == null)
		{
			// The trail spawns 0.3 units above the pet's origin and is parented to the root rather
			// than a bone.
			trail = Instantiate(Resources.Load("Prefabs/Trails/Trail_" + ObscuredPrefs.GetInt("TrailToUse_PetSlot_" + PetData.petToPlay)), new Vector3(petTransform.position.x, petTransform.position.y + 0.3f, petTransform.position.z), petTransform.rotation) as GameObject;
			trail.transform.SetParent(petTransform);

			// Instantiate adds "(Clone)" to the name, so this skips trail index 0. Only the other
			// trails store their ParticleSystem, and they start with emission off until SetTrailOn
			// is called.
			if (trail.name != "Trail_0(Clone)")
			{
				trailParticles = trail.GetComponent<ParticleSystem>();
				SetTrailOff();
			}
		}
		else
		{
			Destroy(trail);
			trail = Instantiate(Resources.Load("Prefabs/Trails/Trail_" + ObscuredPrefs.GetInt("TrailToUse_PetSlot_" + PetData.petToPlay)), new Vector3(petTransform.position.x, petTransform.position.y + 0.3f, petTransform.position.z), petTransform.rotation) as GameObject;
			trail.transform.SetParent(petTransform);

			if (trail.name != "Trail_0(Clone)")
			{
				trailParticles = trail.GetComponent<ParticleSystem>();
				SetTrailOff();
			}
		}

		yield return 5;

		//Equip outfit
		GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_ClothTex", Resources.Load<Texture>("Clothes/Cloth_" + cloth0));
		// Cloth and socks are not spawned objects. They are textures set on the body material,
		// using the indices read at the top of the coroutine.
		GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_SocksTex", Resources.Load<Texture>("Socks/Socks_" + socks0));

		yield return 6;

		//Equip collar
		if (collar == null)
		{
			// A collar is spawned only for a cat or a dog. The dog's collar is scaled to 0.9 after
			// parenting, so that scale is relative to the neck bone.
			if (petRace == "Cat")
			{
				collar = Instantiate(Resources.Load("Prefabs/Collars/Collar_" + ObscuredPrefs.GetInt("CollarToUse_PetSlot_" + PetData.petToPlay)), neckTransform.position, neckTransform.rotation) as GameObject;
				collar.transform.SetParent(neckTransform);

			}
			else if (petRace == "Dog")
			{
				collar = Instantiate(Resources.Load("Prefabs/Collars/Collar_" + ObscuredPrefs.GetInt("CollarToUse_PetSlot_" + PetData.petToPlay)), neckTransform.position, neckTransform.rotation) as GameObject;
				collar.transform.SetParent(neckTransform);
				collar.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			}
		}
		else if (petRace == "Cat")
		{
			// On a reload, the old collar is destroyed and respawned with the same per-race
			// handling as the first load.
			Destroy(collar);
			collar = Instantiate(Resources.Load("Prefabs/Collars/Collar_" + ObscuredPrefs.GetInt("CollarToUse_PetSlot_" + PetData.petToPlay)), neckTransform.position, neckTransform.rotation) as GameObject;
			collar.transform.SetParent(neckTransform);

		}
		else if (petRace == "Dog")
		{
			Destroy(collar);
			collar = Instantiate(Resources.Load("Prefabs/Collars/Collar_" + ObscuredPrefs.GetInt("CollarToUse_PetSlot_" + PetData.petToPlay)), neckTransform.position, neckTransform.rotation) as GameObject;
			collar.transform.SetParent(neckTransform);
			collar.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		}
	}

	public void SetTrailOn()
	{
		// trailParticles stays null when no particle trail has been stored, and then the call does
		// nothing.
		if (trailParticles != null)
		{
			// EmissionModule is a struct handle, but setting enabled on it still writes through to
			// the particle system; the check skips redundant writes.
			ParticleSystem.EmissionModule em = trailParticles.emission;
			if (em.enabled != true)
			{
				em.enabled = true;
			}
		}
	}

	public void SetTrailOff()
	{
		if (trailParticles != null)
		{
			// This mirrors SetTrailOn; it is also called right after a particle trail spawns so
			// the trail starts silent.
			ParticleSystem.EmissionModule em = trailParticles.emission;
			if (em.enabled != false)
			{
				em.enabled = false;
			}
		}
	}
}
