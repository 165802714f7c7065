/*
 * Gives a wandering town pet random fur and gear and walks it around the navmesh. Start launches
 * two coroutines that pick each texture and gear prefab by random index from Resources, then sets
 * up the Animator and agent. Update keeps choosing new random targets in fixed areas. Gear hangs
 * on head, eyes and spine slots, found by race-specific bone paths unless set in the Inspector,
 * and the trail's particle emission is switched by SetTrailOn and SetTrailOff.
 */
using UnityEngine;
using System.Collections;

public class RandomPet : MonoBehaviour {
	public string petRace;
	
	private Transform petTransform;
	public Transform headTransform;
	public Transform eyesTransform;
	public Transform spineTransform;

	private GameObject hat;
	private GameObject glasses;
	private GameObject wings;
	
	public GameObject trail;
	public ParticleSystem trailParticles;
	
	private Animator m_Animator;
	private UnityEngine.AI.NavMeshAgent	m_Agent;
	
	//===============================================================//
	//private	void 	Start						()
	//private		void LoadPetData			()
	//private		void LoadPetGear			()
	//private	IEnumerator LoadPetDataThread	()
	//private	IEnumerator LoadPetGearThread	()
	//public		void SetTrailOn				()
	//public		void SetTrailOff			()
	//===============================================================//
	
	//Function: Start---------------------------------------------//
	private void Start() {
		petTransform = this.transform;
		// Both loads only start coroutines whose first step is a yield, so fur and gear appear
		// from the next frame on.
		LoadPetData();
		LoadPetGear();
		
		m_Animator = GetComponent<Animator>();
		// Moving is set once and never cleared here, so the walk animation runs for the pet's
		// whole life.
		m_Animator.SetBool("Moving", true);
		
		m_Agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
		// Targeting its own position leaves the first real wandering target to Update.
		m_Agent.destination = petTransform.position;
	}
	
	private void Update() {
		// Within one unit of its target the pet rolls one of five equally likely zones, as the int
		// Random.Range excludes 5; zones 0 to 2 are strips across x from -39 to 34 at three z
		// bands.
		if(m_Agent.remainingDistance < 1) {
			int chance = Random.Range(0, 5);
			if(chance == 0) {
				m_Agent.destination = new Vector3(Random.Range(-39f, 34f), 0, Random.Range(113f, 121.5f));
			}
			else if(chance == 1) {
				m_Agent.destination = new Vector3(Random.Range(-39f, 34f), 0, Random.Range(77f, 79f));
			}
			else if(chance == 2) {
				m_Agent.destination = new Vector3(Random.Range(-39f, 34f), 0, Random.Range(17f, 19f));
			}
			else if(chance == 3) {
				m_Agent.destination = new Vector3(Random.Range(-5f, 34f), 0, Random.Range(-17f, -21f));
			}
			else if(chance == 4) {
				m_Agent.destination = new Vector3(Random.Range(-5f, 4f), 0, Random.Range(-41f, 124f));
			}
			
			// Emission is switched on with each new target, and this class only switches it off
			// while loading gear.
			SetTrailOn();
		}
	}
	
	//Function: LoadPetData---------------------------------------//
	private void LoadPetData() {
		StartCoroutine("LoadPetDataThread");
	}
	
	//Function: LoadPetGear---------------------------------------//
	private void LoadPetGear() {
		StartCoroutine("LoadPetGearThread");
	}
	
	private IEnumerator LoadPetDataThread() {
		//Race Specific Load-----------------------------------------
		if(petRace == "Cat") {
			yield return 0;
			int petFur = Random.Range(0, 9);
			
			yield return 1;
			// Using .material gives this renderer its own copy, so the random fur does not spread
			// to other pets sharing the material.
			GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("Fur/Fur_" + petRace + "_" + petFur));
		}
		else if(petRace == "Dog") {
			yield return 0;
			int petFur = Random.Range(0, 5);
			
			yield return 1;
			GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("Fur/Fur_" + petRace + "_" + petFur));
		}
	}
	
	private IEnumerator LoadPetGearThread() {
		yield return 0;

		//Race Specific Load-----------------------------------------
		if(petRace == "Cat") {
			// Slots set in the Inspector are kept; empty ones are looked up by fixed bone path
			// under the pet's root, so renamed bones in the model leave them unfound.
			if(headTransform == null) {
				headTransform = petTransform.Find("cu_cat_spine/cu_cat_spine1/cu_cat_spine2/cu_cat_neck0/cu_cat_neck1/cu_cat_head/headSlot");
			}
			
			if(eyesTransform == null) {
				eyesTransform = petTransform.Find("cu_cat_spine/cu_cat_spine1/cu_cat_spine2/cu_cat_neck0/cu_cat_neck1/cu_cat_head/eyesSlot");
			}
			
			if(spineTransform == null) {
				spineTransform = petTransform.Find("cu_cat_spine/cu_cat_spine1/spineSlot");
			}
		}
		else if(petRace == "Dog") {
			if(headTransform == null) {
				headTransform = petTransform.Find("cu_puppy_spine/cu_puppy_spine1/cu_puppy_spine2/cu_puppy_neck0/cu_puppy_neck1/cu_puppy_head/headSlot");
			}
			
			if(eyesTransform == null) {
				eyesTransform = petTransform.Find("cu_puppy_spine/cu_puppy_spine1/cu_puppy_spine2/cu_puppy_neck0/cu_puppy_neck1/cu_puppy_head/eyesSlot");
			}
			
			if(spineTransform == null) {
				spineTransform = petTransform.Find("cu_puppy_spine/cu_puppy_spine1/spineSlot");
			}
		}
				
		//---------------------------------------------------------
		yield return 1; //------------------------------------------
				
		// The hat index is drawn from 0 to 26; on a reload the old hat is destroyed and replaced,
		// and parenting to the head slot makes it follow head animation.
		if(hat == null) {
			hat = Instantiate(Resources.Load("Prefabs/Hats/Hat_" + Random.Range(0, 27)), headTransform.position, headTransform.rotation) as GameObject;
			hat.transform.SetParent(headTransform);
		} else {
			Destroy(hat);
			hat = Instantiate(Resources.Load("Prefabs/Hats/Hat_" + Random.Range(0, 27)), headTransform.position, headTransform.rotation) as GameObject;
			hat.transform.SetParent(headTransform);
		}
		
		//---------------------------------------------------------
		yield return 2; //------------------------------------------
		
		if(glasses == null) {
			// Glasses index is drawn from 0 to 6 and hung on the eyes slot the same way.
			glasses = Instantiate(Resources.Load("Prefabs/Glasses/Glasses_" + Random.Range(0, 7)), eyesTransform.position, eyesTransform.rotation) as GameObject;
			glasses.transform.SetParent(eyesTransform);
		} else {
			Destroy(glasses);
			glasses = Instantiate(Resources.Load("Prefabs/Glasses/Glasses_" + Random.Range(0,7)), eyesTransform.position, eyesTransform.rotation) as GameObject;
			glasses.transform.SetParent(eyesTransform);
		}
		
		//---------------------------------------------------------
		yield return 3; //------------------------------------------
		
		if(wings == null) {
			// Wings index is drawn from 0 to 10 and hung on the spine slot.
			wings = Instantiate(Resources.Load("Prefabs/Wings/Wings_" + Random.Range(0, 11)), spineTransform.position, spineTransform.rotation) as GameObject;
			wings.transform.SetParent(spineTransform);
		} else {
			Destroy(wings);
			wings = Instantiate(Resources.Load("Prefabs/Wings/Wings_" + Random.Range(0, 11)), spineTransform.position, spineTransform.rotation) as GameObject;
			wings.transform.SetParent(spineTransform);
		}
		
		//---------------------------------------------------------
		yield return 4; //------------------------------------------

		// The trail index is drawn from 0 to 12; the trail spawns 0.3 units above the pet's origin
		// and is parented to the pet root so it follows.
		if(trail == null) {
			trail = Instantiate(Resources.Load("Prefabs/Trails/Trail_" + Random.Range(0, 13)), new Vector3(petTransform.position.x, petTransform.position.y + 0.3f, petTransform.position.z), petTransform.rotation) as GameObject;
			trail.transform. SetParent(petTransform);
			// Instantiate names the copy after the prefab plus (Clone), so this test singles out
			// Trail_0, which gets no particle lookup; other trails start with emission off until
			// Update turns it on.
			if(trail.name != "Trail_0(Clone)") {
				trailParticles = trail.GetComponent<ParticleSystem>();
				SetTrailOff();
			}
		} else {
			Destroy(trail);
			trail = Instantiate(Resources.Load("Prefabs/Trails/Trail_" + Random.Range(0, 13)), new Vector3(petTransform.position.x, petTransform.position.y + 0.3f, petTransform.position.z), petTransform.rotation) as GameObject;
			trail.transform.SetParent(petTransform);
			if(trail.name != "Trail_0(Clone)") {
				trailParticles = trail.GetComponent<ParticleSystem>();
				SetTrailOff();
			}
		}
		
		//---------------------------------------------------------
		yield return 5; //------------------------------------------	
		// Cloth is drawn from 0 to 23 and socks from 0 to 8, both set as extra textures on the
		// same pet material.
		GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_ClothTex", Resources.Load<Texture>("Clothes/Cloth_" + Random.Range(0, 24)));
		GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_SocksTex", Resources.Load<Texture>("Socks/Socks_" + Random.Range(0, 9)));
	}
	
	public void SetTrailOn() {
		if(trailParticles != null) {
			// EmissionModule is a struct view onto the particle system, so setting enabled on this
			// local copy still changes the system.
			ParticleSystem.EmissionModule em = trailParticles.emission;
			if(!em.enabled) {
				em.enabled = true;
			}
		}
	}
	public void SetTrailOff() {
		if(trailParticles != null) {
			ParticleSystem.EmissionModule em = trailParticles.emission;
			if(em.enabled) {
				em.enabled = false;
			}
		}
	}
}
