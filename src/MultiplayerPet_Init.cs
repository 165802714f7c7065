/*
 * Builds and syncs one networked pet: the owner reads the chosen pet slot's saved data from
 * ObscuredPrefs, and LoadPetData broadcasts it through the buffered ApplyPetData RPC. Every client
 * then dresses the model, attaches accessory prefabs to bone slots and writes the floating name
 * label. Combat, sounds, trails and emotions follow one pattern: only the owner's instance decides
 * an action and runs cooldown coroutines, then sends an RPC to all clients. In the online town
 * scene, HP and score text are re-broadcast every few seconds. A pet knocked out by damage is
 * moved away, and its attacker earns a point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;

public class MultiplayerPet_Init : Photon.MonoBehaviour
{
	/// <summary>
	/// Bone slot transforms that accessories are parented to; ApplyPetData looks each one up only
	/// while it is still null.
	/// </summary>
	private Transform headTransform;
	private Transform eyesTransform;
	private Transform spineTransform;
	private Transform petTransform;
	private Transform neckTransform;
    /// <summary>
    /// Spawned accessory instances; ApplyPetData destroys and replaces each one whenever the pet
    /// data is applied again.
    /// </summary>
    private GameObject hat;
    private GameObject glasses;
    public GameObject wings;
    private GameObject trailObject;
    /// <summary>
    /// Set only when the spawned trail is not the Trail_0 clone; SetTrailOn and SetTrailOff do
    /// nothing while it is null.
    /// </summary>
    private ParticleSystem trailParticles;
    public GameObject emotion;
    private GameObject collar;
    public TextMesh nameTextMesh;
    public ObscuredString messageToSend;
    /// <summary>
    /// Stays false until ApplyPetData has found the label TextMesh, so LateUpdate never rotates a
    /// label that has not been set up yet.
    /// </summary>
    private ObscuredBool isNameReady;
    public AudioClip[] petSound;
    /// <summary>
    /// Race read by the owner in LoadPetData; it picks the voice sound in DoSound and the hit sound
    /// and stop delay in DoAttack.
    /// </summary>
    private string pRaceString;
    /// <summary>
    /// Both cooldowns work as 0/1 flags: set to 1 when the action fires, and cleared back to 0 by
    /// their timer coroutine.
    /// </summary>
    private ObscuredInt attackCD;
    private ObscuredInt emotionCD;
    public int petHP;
    private bool invulnerable;
    /// <summary>
    /// Seconds left before resurrection; Ressurect_Thread counts it down from 20.
    /// </summary>
    private int ressurectTimer;

    // Use this for initialization
    void Start()
    {
        // The order of the four clips is a contract: indexes 0 and 1 are the idle voices sent by
        // DoSound, and 2 and 3 are the hit sounds sent by DoAttack.
        petSound = new AudioClip[4];
        petSound[0] = Resources.Load<AudioClip>("Sounds/Meow");
        petSound[1] = Resources.Load<AudioClip>("Sounds/Bark");
        petSound[2] = Resources.Load<AudioClip>("Sounds/Cat_Attack_Sound");
        petSound[3] = Resources.Load<AudioClip>("Sounds/Dog_Attack_Sound");
        ressurectTimer = 20;
    }

    void LateUpdate ()
    {
		if (isNameReady)
        {
            // Turns the name label and the emotion mesh to face the same way as the main camera,
            // so they read flat on screen from any angle.
            nameTextMesh.transform.rotation = Quaternion.LookRotation(Camera.main.transform.forward, Camera.main.transform.up);
            emotion.transform.rotation = Quaternion.LookRotation(Camera.main.transform.forward, Camera.main.transform.up);
        }
	}

    void LoadPetData()
    {
        // Only the owning client reads local prefs and broadcasts them; remote copies get their
        // data from the buffered RPC instead.
        if (photonView.isMine)
        {
            //get pet info
            //format it from keys lookup
            int userFurInt = ObscuredPrefs.GetInt("Pet" + PetData.petToPlay + "Fur");
            string userNameString = ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Name");
            int userAgeInt = ObscuredPrefs.GetInt("Pet" + PetData.petToPlay + "Age");
            int userLvlInt = ObscuredPrefs.GetInt("Pet" + PetData.petToPlay + "Level");
            int userGenderInt = ObscuredPrefs.GetInt("Pet" + PetData.petToPlay + "Gender");
            string userRaceString = ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Race");
            int userHatInt = ObscuredPrefs.GetInt("HatToUse_PetSlot_" + PetData.petToPlay);
            int userGlassesInt = ObscuredPrefs.GetInt("GlassesToUse_PetSlot_" + PetData.petToPlay);
            int userWingsInt = ObscuredPrefs.GetInt("WingsToUse_PetSlot_" + PetData.petToPlay);
            int userTrailInt = ObscuredPrefs.GetInt("TrailToUse_PetSlot_" + PetData.petToPlay);
            int userVIPInt = PetData.petVIP;
            int userClothInt = ObscuredPrefs.GetInt("ClothToUse_PetSlot_" + PetData.petToPlay);
            int userCollarInt = ObscuredPrefs.GetInt("CollarToUse_PetSlot_" + PetData.petToPlay);
            int userSocksInt = ObscuredPrefs.GetInt("SocksToUse_PetSlot_" + PetData.petToPlay);

            // A pet slot with no stored HP starts at 100, and that value is saved so later loads
            // find the key.
            if(ObscuredPrefs.HasKey("Pet" + PetData.petToPlay + "HP"))
            {
                petHP = ObscuredPrefs.GetInt("Pet" + PetData.petToPlay + "HP");
                Debug.Log("has key true");
            }
            else
            {
                petHP = 100;
                ObscuredPrefs.SetInt("Pet" + PetData.petToPlay + "HP", 100);
                Debug.Log("has key false");
            }
            
            // The element order must match ApplyPetData's parameters exactly, 15 values from fur
            // to HP, because the RPC binds them by position.
            object[] petDataArray = new object[] { userFurInt, userNameString, userAgeInt, userLvlInt, userGenderInt, userRaceString, userHatInt, userGlassesInt, userWingsInt, userTrailInt, userVIPInt, userClothInt, userCollarInt, userSocksInt, petHP };
            // AllBuffered keeps the call on the server, so players who join later still receive
            // this pet's appearance.
            photonView.RPC("ApplyPetData", PhotonTargets.AllBuffered, petDataArray);
            PhotonNetwork.playerName = userNameString;

            pRaceString = ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Race");

            if(SceneManager.GetActiveScene().name == "03_MiniTown_OnLine")
            {
                StartCoroutine("UpdateHP_RPC_Thread", 1.0f);
                // Restores the owner's network score from the saved Frags count, so the score
                // shown on labels continues across sessions.
                photonView.owner.SetScore(ObscuredPrefs.GetInt("Pet" + PetData.petToPlay + "Frags"));
            }
        }
    }

	[PunRPC]
    void ApplyPetData(int petFur, string petName, int petAge, int petLvl, int petGender, string petRace, int petHat, int petGlasses, int petWings, int petTrail, int petVIP, int petCloth, int petCollar, int petSocks, int pHP)
    {
        //rendering
        GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("Fur/Fur_" + petRace + "_" + petFur));
        // All textures go onto the first SkinnedMeshRenderer found in the children; the fur path
        // depends on race as well as fur number, such as Fur_Cat_3.
        GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_ClothTex", Resources.Load<Texture>("Clothes/Cloth_" + petCloth));
        GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_SocksTex", Resources.Load<Texture>("Socks/Socks_" + petSocks));

		//getting transforms
		petTransform = transform;
		// The bone paths differ between the cat and dog rigs, and the attachment steps below need
		// these transforms, so they expect petRace to be Cat or Dog.
		if(petRace == "Cat")
		{
			if (headTransform == null) {
				headTransform = petTransform.Find ("cu_cat_spine/cu_cat_spine1/cu_cat_spine2/cu_cat_neck0/cu_cat_neck1/cu_cat_head/headSlot");
			}
			if (eyesTransform == null) {
				eyesTransform = petTransform.Find ("cu_cat_spine/cu_cat_spine1/cu_cat_spine2/cu_cat_neck0/cu_cat_neck1/cu_cat_head/eyesSlot");
			}
			if (spineTransform == null) {
				spineTransform = petTransform.Find ("cu_cat_spine/cu_cat_spine1/spineSlot");
			}
			if (neckTransform == null) {
				neckTransform = petTransform.Find ("cu_cat_spine/cu_cat_spine1/cu_cat_spine2/cu_cat_neck0/cu_cat_neck1");
			}
		}
		else if(petRace == "Dog")
		{
			if (headTransform == null) {
				headTransform = petTransform.Find ("cu_puppy_spine/cu_puppy_spine1/cu_puppy_spine2/cu_puppy_neck0/cu_puppy_neck1/cu_puppy_head/headSlot");
			}
			if (eyesTransform == null) {
				eyesTransform = petTransform.Find ("cu_puppy_spine/cu_puppy_spine1/cu_puppy_spine2/cu_puppy_neck0/cu_puppy_neck1/cu_puppy_head/eyesSlot");
			}
			if (spineTransform == null) {
				spineTransform = petTransform.Find ("cu_puppy_spine/cu_puppy_spine1/spineSlot");
			}
			if (neckTransform == null) {
				neckTransform = petTransform.Find ("cu_puppy_spine/cu_puppy_spine1/cu_puppy_spine2/cu_puppy_neck0/cu_puppy_neck1");
			}
		}

        // If an accessory already exists, it is destroyed before a new one is made, so repeated
        // calls replace the item rather than stacking a second copy on the bone.
        if(hat == null)
        {
            hat = Instantiate(Resources.Load("Prefabs/Hats/Hat_" + petHat), headTransform.position, headTransform.rotation) as GameObject;
            hat.transform.SetParent(headTransform);
        }
        else
        {
            Destroy(hat);
            hat = Instantiate(Resources.Load("Prefabs/Hats/Hat_" + petHat), headTransform.position, headTransform.rotation) as GameObject;
            hat.transform.SetParent(headTransform);
        }

        if (glasses == null)
        {
            glasses = Instantiate(Resources.Load("Prefabs/Glasses/Glasses_" + petGlasses), eyesTransform.position, eyesTransform.rotation) as GameObject;
            glasses.transform.SetParent(eyesTransform);
        }
        else
        {
            Destroy(glasses);
            glasses = Instantiate(Resources.Load("Prefabs/Glasses/Glasses_" + petGlasses), eyesTransform.position, eyesTransform.rotation) as GameObject;
            glasses.transform.SetParent(eyesTransform);
        }

        if (wings == null)
        {
            wings = Instantiate(Resources.Load("Prefabs/Wings/Wings_" + petWings), spineTransform.position, spineTransform.rotation) as GameObject;
            wings.transform.SetParent(spineTransform);
        }
        else
        {
            Destroy(wings);
            wings = Instantiate(Resources.Load("Prefabs/Wings/Wings_" + petWings), spineTransform.position, spineTransform.rotation) as GameObject;
            wings.transform.SetParent(spineTransform);
        }

        if(trailObject == null)
        {
            // The trail is spawned 0.3 units above the pet's pivot and parented to the pet's root,
            // so it follows the body rather than one bone.
            trailObject = Instantiate(Resources.Load("Prefabs/Trails/Trail_" + petTrail), new Vector3(petTransform.position.x, petTransform.position.y + 0.3f, petTransform.position.z), petTransform.rotation) as GameObject;
            trailObject.transform.SetParent(petTransform);
            // Unity names instances with a (Clone) suffix, so this test skips the Trail_0 prefab;
            // for any other trail the particle system is cached and emission starts switched off.
            if(trailObject.name != "Trail_0(Clone)")
            {
                trailParticles = trailObject.GetComponent<ParticleSystem>();
                // TrailOff only sends its RPC from the owner's copy, so every client ends up with
                // the trail off.
                TrailOff();
            }
        }
        else
        {
            Destroy(trailObject);
            trailObject = Instantiate(Resources.Load("Prefabs/Trails/Trail_" + petTrail), new Vector3(petTransform.position.x, petTransform.position.y + 0.3f, petTransform.position.z), petTransform.rotation) as GameObject;
            trailObject.transform.SetParent(petTransform);
            if(trailObject.name != "Trail_0(Clone)")
            {
                trailParticles = trailObject.GetComponent<ParticleSystem>();
                TrailOff();
            }
        }

        // Collars attach at the neck; on dogs they are also scaled to 0.9 after parenting, so the
        // scale is set relative to the neck bone.
        if(collar == null)
        {
            if (petRace == "Cat")
            {
                collar = Instantiate(Resources.Load("Prefabs/Collars/Collar_" + petCollar), neckTransform.position, neckTransform.rotation) as GameObject;
                collar.transform.SetParent(neckTransform);
            }
            else if (petRace == "Dog")
            {
                collar = Instantiate(Resources.Load("Prefabs/Collars/Collar_" + petCollar), neckTransform.position, neckTransform.rotation) as GameObject;
                collar.transform.SetParent(neckTransform);
                collar.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            }
        }
        else
        {
            if (petRace == "Cat")
            {
                Destroy(collar);
                collar = Instantiate(Resources.Load("Prefabs/Collars/Collar_" + petCollar), neckTransform.position, neckTransform.rotation) as GameObject;
                collar.transform.SetParent(neckTransform);
            }
            else if (petRace == "Dog")
            {
                Destroy(collar);
                collar = Instantiate(Resources.Load("Prefabs/Collars/Collar_" + petCollar), neckTransform.position, neckTransform.rotation) as GameObject;
                collar.transform.SetParent(neckTransform);
                collar.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            }
        }

        //naming
        emotion.GetComponent<MeshRenderer>().enabled = false;
        // The label TextMesh is found here rather than assigned, and isNameReady is raised right
        // after, so LateUpdate can begin billboarding it.
        nameTextMesh = gameObject.GetComponentInChildren<TextMesh>();
        isNameReady = true;
		// Gender only selects the label prefix, onlineText[7] for 0 and [8] for 1. In the online
		// town, a first line shows HP and the owner's current network score.
		if(petGender == 0)
        {
            if(SceneManager.GetActiveScene().name == "03_MiniTown_OnLine")
            {
                nameTextMesh.text = LanguageManager.onlineText[23] + pHP + "    " + LanguageManager.onlineText[24] + photonView.owner.GetScore() + "\n" + LanguageManager.onlineText[7] + petName + " " + LanguageManager.menuText[42] + petVIP + "\n" + LanguageManager.onlineText[9] + petLvl + " " + LanguageManager.onlineText[10] + petAge;
            }
            else
            {
                nameTextMesh.text = LanguageManager.onlineText[7] + petName + " " + LanguageManager.menuText[42] + petVIP + "\n" + LanguageManager.onlineText[9] + petLvl + " " + LanguageManager.onlineText[10] + petAge;
            }
        }
        else if (petGender == 1)
        {
            if (SceneManager.GetActiveScene().name == "03_MiniTown_OnLine")
            {
                nameTextMesh.text = LanguageManager.onlineText[23] + pHP + "    " + LanguageManager.onlineText[24] + photonView.owner.GetScore() + "\n" + LanguageManager.onlineText[8] + petName + " " + LanguageManager.menuText[42] + petVIP + "\n" + LanguageManager.onlineText[9] + petLvl + " " + LanguageManager.onlineText[10] + petAge;
            }
            else
            {
                nameTextMesh.text = LanguageManager.onlineText[8] + petName + " " + LanguageManager.menuText[42] + petVIP + "\n" + LanguageManager.onlineText[9] + petLvl + " " + LanguageManager.onlineText[10] + petAge;
            }
        }

        // Renames the GameObject after the pet, so each player's object has a distinct name in the
        // scene.
        gameObject.name = "Player_" + petName;
    }

    [PunRPC]
    private void DamageHPRPC(int pSound, PhotonMessageInfo info)
    {
        // Every client receives this RPC, but only the owner of the hit pet applies damage, and
        // only while a safe area has not made it invulnerable.
        if(photonView.isMine && invulnerable == false)
        {
            // Each hit costs 10, so a pet at full 100 HP reaches 0 after ten hits.
            petHP -= 10;

            //format it from keys lookup
            int userGenderInt = ObscuredPrefs.GetInt("Pet" + PetData.petToPlay + "Gender");
            string userNameString = ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Name");
            int userVIPInt = PetData.petVIP;

            int userLvlInt = ObscuredPrefs.GetInt("Pet" + PetData.petToPlay + "Level");
            int userAgeInt = ObscuredPrefs.GetInt("Pet" + PetData.petToPlay + "Age");

            int userFrags = photonView.owner.GetScore();

            object[] petHPArray = new object[] { petHP, userGenderInt, userNameString, userVIPInt, userLvlInt, userAgeInt, userFrags };
            // The owner re-sends its new HP to all clients so every label updates. It then plays
            // the hit sound chosen by the attacker: 2 for a cat, 3 for a dog.
            photonView.RPC("UpdateHP_RPC", PhotonTargets.All, petHPArray);
            photonView.RPC("HitSoundRPC", PhotonTargets.All, new object[] { pSound });

            // At zero or below, the pet is moved to a fixed position and the player who sent the
            // damaging RPC gains one score point. HP stays at or below zero until Ressurect resets
            // it.
            if(petHP <= 0)
            {
                transform.position = new Vector3(-200.0f, 2.0f, 120.0f);
                info.sender.AddScore(1);
            }
        }
    }

    [PunRPC]
    private void HitSoundRPC(int hit)
    {
        // The index comes straight from the sender and picks a clip from petSound, so it must be
        // in the range 0 to 3.
        GetComponent<AudioSource>().clip = petSound[hit];
        GetComponent<AudioSource>().Play();
    }

    private void Ressurect()
    {
        // Resets HP to 100 and the countdown to 20, broadcasts the new label, and moves the pet
        // and the main camera to a fixed point. It also clears the dead flag in PetData and in
        // prefs, and tells the camera's receivers about the change.
        if (photonView.isMine)
        {
            petHP = 100;
            ressurectTimer = 20;

            //format it from keys lookup
            int userGenderInt = ObscuredPrefs.GetInt("Pet" + PetData.petToPlay + "Gender");
            string userNameString = ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Name");
            int userVIPInt = PetData.petVIP;

            int userLvlInt = ObscuredPrefs.GetInt("Pet" + PetData.petToPlay + "Level");
            int userAgeInt = ObscuredPrefs.GetInt("Pet" + PetData.petToPlay + "Age");

            int userFrags = photonView.owner.GetScore();

            object[] petHPArray = new object[] { petHP, userGenderInt, userNameString, userVIPInt, userLvlInt, userAgeInt, userFrags };
            photonView.RPC("UpdateHP_RPC", PhotonTargets.All, petHPArray);
            transform.position = new Vector3(-2.0f, 2.0f, 130.0f);
            Camera.main.transform.position = new Vector3(-2.0f, 2.0f, 130.0f);
            PetData.isPlayerDead = 0;
            ObscuredPrefs.SetInt("IsPlayer_" + PetData.petToPlay + " _Dead", 0);
            // RequireReceiver means Unity logs an error if nothing on the main camera has these
            // methods.
            Camera.main.SendMessage("Dead_Effect", 0, SendMessageOptions.RequireReceiver);
            Camera.main.SendMessage("Show_Dead_Counter_Window", 0, SendMessageOptions.RequireReceiver);
        }
    }

    private void Ressurection()
    {
        // Starts the once-per-second countdown that Ressurect_Thread keeps going until the timer
        // reaches zero.
        StartCoroutine("Ressurect_Thread", 1.0f);
    }

    [PunRPC]
    private void UpdateHP_RPC(int hp, int petGender, string petName, int petVIP, int petLvl, int petAge, int pFrags)
    {
        // Same label layout as the online-town branch of ApplyPetData; an unknown gender value
        // leaves the label as it was.
        if (petGender == 0)
        {
            nameTextMesh.text = LanguageManager.onlineText[23] + hp + "    " + LanguageManager.onlineText[24] + photonView.owner.GetScore() + "\n" + LanguageManager.onlineText[7] + petName + " " + LanguageManager.menuText[42] + petVIP + "\n" + LanguageManager.onlineText[9] + petLvl + " " + LanguageManager.onlineText[10] + petAge;
        }
        else if (petGender == 1)
        {
            nameTextMesh.text = LanguageManager.onlineText[23] + hp + "    " + LanguageManager.onlineText[24] + photonView.owner.GetScore() + "\n" + LanguageManager.onlineText[8] + petName + " " + LanguageManager.menuText[42] + petVIP + "\n" + LanguageManager.onlineText[9] + petLvl + " " + LanguageManager.onlineText[10] + petAge;
        }
    }

    /// <summary>
    /// Only the owner starts the RPC; the int argument is not read by the receiver.
    /// </summary>
    private void TrailOn()
    {
        if(photonView.isMine)
        {
            photonView.RPC("SetTrailOn", PhotonTargets.All, new object[] { 1 });
        }
    }

    private void TrailOff()
    {
        if (photonView.isMine)
        {
            photonView.RPC("SetTrailOff", PhotonTargets.All, new object[] { 0 });
        }
    }

    private void DoSound()
    {
        // The owner does not start a new voice clip while its AudioSource is still playing; cats
        // send index 0 and dogs send index 1.
        if (photonView.isMine && !GetComponent<AudioSource>().isPlaying)
        {
            if(pRaceString == "Cat")
            {
                photonView.RPC("DoSoundRPC", PhotonTargets.All, new object[] { 0 });
            }
            else if (pRaceString == "Dog")
            {
                photonView.RPC("DoSoundRPC", PhotonTargets.All, new object[] { 1 });
            }
        }
    }

    [PunRPC]
    private void DoSoundRPC(int sound)
    {
        GetComponent<AudioSource>().clip = petSound[sound];
        GetComponent<AudioSource>().Play();
    }

    [PunRPC]
    private void SetTrailOn(int trailStat)
    {
        // Checking the flag first means a repeated call leaves emission as it is; pets with no
        // cached trail particles ignore the call.
        if(trailParticles != null)
        {
            ParticleSystem.EmissionModule trailEmission = trailParticles.emission;
            if (trailEmission.enabled == false)
            {
                trailEmission.enabled = true;
            }
        }
    }

    [PunRPC]
    private void SetTrailOff(int trailStat)
    {
        if (trailParticles != null)
        {
            ParticleSystem.EmissionModule trailEmission = trailParticles.emission;
            if (trailEmission.enabled == true)
            {
                trailEmission.enabled = false;
            }
        }
    }

    private void DoAttack()
    {
        // Attacks need to belong to the owner and attackCD to be clear; the cooldown is set before
        // the hit test, so it blocks a second attack for 2 seconds even on a miss.
        if (photonView.isMine && attackCD == 0)
        {
            Vector3 tBB = transform.TransformDirection(Vector3.forward);
            //Call for start attack animation.
            SendMessage("Start_Attack", SendMessageOptions.RequireReceiver);
            attackCD = 1;
            // Stopping a coroutine by name before starting it keeps only one timer of that name
            // running.
            StopCoroutine("Attack_Cooldown");
            StartCoroutine("Attack_Cooldown", 2.0f);
            // While the controller reports sliding, the attack animation still plays, but no hit
            // test is made.
            if (!GetComponent<MultiplayerPet_Controller>().sliding)
            {
                if (pRaceString == "Cat")
                {
                    RaycastHit hit;
                    // The ray starts 0.25 units above the pet's pivot and runs 1.2 units along its
                    // forward direction; only the first collider hit counts.
                    if (Physics.Raycast(new Vector3(petTransform.position.x, petTransform.position.y + 0.25f, petTransform.position.z), tBB, out hit, 1.2f))
                    {
                        // Only a different object tagged Player is damaged; the RPC runs on the
                        // target's PhotonView, where DamageHPRPC lets only that pet's owner
                        // subtract HP.
                        if (hit.transform.tag == "Player" && hit.transform != transform)
                        {
                            //remove hp from this pets health bar
                            hit.transform.GetComponent<PhotonView>().RPC("DamageHPRPC", PhotonTargets.All, new object[] { 2 });
                        }
                    }
                    StopCoroutine("Cat_Stop_Attack_Thread");
                    // The cat animation is stopped after 0.4 seconds and the dog animation after
                    // 0.5, by sending Stop_Attack to this GameObject.
                    StartCoroutine("Cat_Stop_Attack_Thread", 0.4f);
                }
                else if (pRaceString == "Dog")
                {
                    RaycastHit hit;
                    if (Physics.Raycast(new Vector3(petTransform.position.x, petTransform.position.y + 0.25f, petTransform.position.z), tBB, out hit, 1.2f))
                    {
                        if (hit.transform.tag == "Player" && hit.transform != transform)
                        {
                            //remove hp from this pets health bar
                            hit.transform.GetComponent<PhotonView>().RPC("DamageHPRPC", PhotonTargets.All, new object[] { 3 });
                        }
                    }
                    StopCoroutine("Dog_Stop_Attack_Thread");
                    StartCoroutine("Dog_Stop_Attack_Thread", 0.5f);
                }
            }
        }
    }

    IEnumerator Cat_Stop_Attack_Thread(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        SendMessage("Stop_Attack", SendMessageOptions.RequireReceiver);
    }

    IEnumerator Dog_Stop_Attack_Thread(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        SendMessage("Stop_Attack", SendMessageOptions.RequireReceiver);
    }

    IEnumerator Attack_Cooldown(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        attackCD = 0;
    }

    /// <summary>
    /// Ticks once per second: it takes one from the timer, reports it to the camera, and starts
    /// itself again until the timer reaches 0. For example, from 20 it fires twenty times and then
    /// sends Switch_On_Ress_Button with 0.
    /// </summary>
    IEnumerator Ressurect_Thread(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        ressurectTimer -= 1;
        Camera.main.SendMessage("Update_Dead_Counter", ressurectTimer, SendMessageOptions.RequireReceiver);
        if(ressurectTimer > 0)
        {
            StartCoroutine("Ressurect_Thread", 1.0f);
        }
        else
        {
            Camera.main.SendMessage("Switch_On_Ress_Button", ressurectTimer, SendMessageOptions.RequireReceiver);
        }
    }

    /// <summary>
    /// Called through SendMessage by Safe_Area_Trigger; while true, DamageHPRPC ignores hits on
    /// this pet.
    /// </summary>
    private void MakeInvulnerable()
    {
        invulnerable = true;
    }

    private void MakeVulnerable()
    {
        invulnerable = false;
    }

    private void DoEmotion(int intEmotion)
    {
        // emotionCD blocks a new emotion for 3 seconds. The emotion shown turns off after 2
        // seconds, so there is a 1-second gap before the next one can start.
        if (photonView.isMine && emotionCD == 0)
        {
            photonView.RPC("DoEmotionRPC", PhotonTargets.All, new object[] { intEmotion });
            emotionCD = 1;
            StopCoroutine("Emotion_CD_Thread");
            StartCoroutine("Emotion_CD_Thread", 3.0f);
            StopCoroutine("Emotion_Off_CD_Thread");
            StartCoroutine("Emotion_Off_CD_Thread", 2.0f);
        }
    }

    [PunRPC]
    private void DoEmotionRPC(int emo)
    {
        emotion.GetComponent<MeshRenderer>().enabled = true;
        // Loads the material by its number, such as Emotion_2, and shows the emotion mesh on every
        // client.
        emotion.GetComponent<MeshRenderer>().material = Resources.Load<Material>("Materials/Emotions/Emotion_" + emo);
    }

    [PunRPC]
    private void OffEmotionRPC(int emo)
    {
        emotion.GetComponent<MeshRenderer>().enabled = false;
    }


    IEnumerator Emotion_CD_Thread(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        emotionCD = 0;
    }

    IEnumerator Emotion_Off_CD_Thread(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // Only the owner runs this timer, and it hides the emotion for everyone; the int sent is
        // not read.
        photonView.RPC("OffEmotionRPC", PhotonTargets.All, new object[] { 1 });
    }

    IEnumerator UpdateHP_RPC_Thread(float waitTime)
    {
        // If the scene or owner check fails, the coroutine ends at once and never reschedules.
        // Otherwise it waits, sends a label update, and starts itself again with a 3-second wait,
        // giving a steady refresh.
        if(SceneManager.GetActiveScene().name == "03_MiniTown_OnLine" && photonView.isMine)
        {
            yield return new WaitForSeconds(waitTime);

            //format it from keys lookup
            int genderInt = ObscuredPrefs.GetInt("Pet" + PetData.petToPlay + "Gender");
            string nameString = ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Name");
            int vIPLvl = PetData.petVIP;
            int levelInt = ObscuredPrefs.GetInt("Pet" + PetData.petToPlay + "Level");
            int ageInt = ObscuredPrefs.GetInt("Pet" + PetData.petToPlay + "Age");
            int petFrag = ObscuredPrefs.GetInt("Pet" + PetData.petToPlay + "Frags");
            // Passes the owner's current network score to PetData before the label refresh goes
            // out.
            PetData.AddFrags(photonView.owner.GetScore());

            object[] myPetHPArray = new object[] { petHP, genderInt, nameString, vIPLvl, levelInt, ageInt, petFrag };
            photonView.RPC("UpdateHP_RPC", PhotonTargets.All, myPetHPArray);
            StartCoroutine("UpdateHP_RPC_Thread", 3.0f);
        }
    }
}
