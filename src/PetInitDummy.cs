/*
 * Dresses a pet model with gear read from saved preferences. Two coroutines load the saved fur
 * texture and name, and find the bone slots for cat or dog rigs. The public Change methods then
 * swap accessory prefabs onto those slots or set textures on the pet's skinned mesh material. Each
 * accessory field points at one instance, and the Change methods destroy it before loading its
 * replacement. The slot transforms must be set, by the inspector or by LoadPetGearThread, before
 * any Change method that parents to them runs.
 */
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class PetInitDummy : MonoBehaviour
{
    /// <summary>
    /// Cached in Start and used by ChangeTrail and LoadPetGearThread, so those must not run before
    /// Start.
    /// </summary>
    Transform petTransform;
    /// <summary>
    /// Attachment points for the accessories. LoadPetGearThread only fills the ones still null, so
    /// values assigned in the inspector are kept.
    /// </summary>
    public Transform headTransform, eyesTransform, spineTransform, neckTransform;

    /// <summary>
    /// Current instance of each accessory, or null before the first Change call for it. Each one is
    /// parented under this pet and destroyed when it is replaced.
    /// </summary>
    GameObject hat;
    GameObject glasses;
    GameObject wings;
    GameObject trail;
    GameObject collar;

    /// <summary>
    /// Set only for trails other than number 0; otherwise it keeps its earlier value.
    /// </summary>
    ParticleSystem trailParticles;

    void Start()
    {
        petTransform = transform;
    }

    /// <summary>
    /// Both loaders start their coroutines by name, which lets StopCoroutine with the same string
    /// stop them.
    /// </summary>
    void LoadPetData()
    {
        StartCoroutine("LoadPetDataThread");
    }
    void LoadPetGear()
    {
        StartCoroutine("LoadPetGearThread");
    }

    //Hats
    public void ChangeHat(int hatNumber)
    {
        if (hat == null)
        {
            // Loads Prefabs/Hats/Hat_N from Resources (hatNumber 4 gives Hat_4) and places it at
            // the head slot's pose. It is then parented so it follows the head bone.
            hat = Instantiate(Resources.Load("Prefabs/Hats/Hat_" + hatNumber), headTransform.position, headTransform.rotation) as GameObject;
            hat.transform.SetParent(headTransform);
        }
        else
        {
            // Destroy takes effect at the end of the frame, so the old hat and the new one both
            // exist until then.
            Destroy(hat);
            hat = Instantiate(Resources.Load("Prefabs/Hats/Hat_" + hatNumber), headTransform.position, headTransform.rotation) as GameObject;
            hat.transform.SetParent(headTransform);
        }
    }
    //Glasses
    public void ChangeGlasses(int glassesNumber)
    {
        if (glasses == null)
        {
            // Same pattern as ChangeHat, aligned to and parented under the eyes slot.
            glasses = Instantiate(Resources.Load("Prefabs/Glasses/Glasses_" + glassesNumber), eyesTransform.position, eyesTransform.rotation) as GameObject;
            glasses.transform.SetParent(eyesTransform);
        }
        else
        {
            Destroy(glasses);
            glasses = Instantiate(Resources.Load("Prefabs/Glasses/Glasses_" + glassesNumber), eyesTransform.position, eyesTransform.rotation) as GameObject;
            glasses.transform.SetParent(eyesTransform);
        }
    }
    //Wings
    public void ChangeWings(int wingsNumber)
    {
        if (wings == null)
        {
            // Wings follow the spine slot instead of a head bone.
            wings = Instantiate(Resources.Load("Prefabs/Wings/Wings_" + wingsNumber), spineTransform.position, spineTransform.rotation) as GameObject;
            wings.transform.SetParent(spineTransform);
        }
        else
        {
            Destroy(wings);
            wings = Instantiate(Resources.Load("Prefabs/Wings/Wings_" + wingsNumber), spineTransform.position, spineTransform.rotation) as GameObject;
            wings.transform.SetParent(spineTransform);
        }
    }
    //Trails
    public void ChangeTrail(int trailNumber)
    {
        if (trail == null)
        {
            // Spawned 0.3 units above the pet's origin and parented to the pet root rather than a
            // slot. ChangeTrail therefore needs only Start to have run.
            trail = Instantiate(Resources.Load("Prefabs/Trails/Trail_" + trailNumber), new Vector3(petTransform.position.x, petTransform.position.y + 0.3f, petTransform.position.z), petTransform.rotation) as GameObject;
            trail.transform.SetParent(petTransform);
            // Unity names a clone after its prefab plus (Clone), so this skips particle setup for
            // trail number 0 only.
            if (trail.name != "Trail_0(Clone)")
            {
                trailParticles = trail.GetComponent<ParticleSystem>();
                if (trailParticles != null)
                {
                    // The emission module is a struct view onto the particle system, so setting
                    // enabled on this copy still changes the live system.
                    var em = trailParticles.emission;
                    if (em.enabled == false)
                    {
                        em.enabled = true;
                    }
                }
            }
        }
        else
        {
            Destroy(trail);
            trail = Instantiate(Resources.Load("Prefabs/Trails/Trail_" + trailNumber), new Vector3(petTransform.position.x, petTransform.position.y + 0.3f, petTransform.position.z), petTransform.rotation) as GameObject;
            trail.transform.SetParent(petTransform);
            if (trail.name != "Trail_0(Clone)")
            {
                trailParticles = trail.GetComponent<ParticleSystem>();
                if (trailParticles != null)
                {
                    var em = trailParticles.emission;
                    if (em.enabled == false)
                    {
                        em.enabled = true;
                    }
                }
            }
        }
    }
    //Cloth
    public void ChangeCloth(int clothNumber)
    {
        // Uses the first SkinnedMeshRenderer found on this object or its children and writes the
        // texture into the shader's _ClothTex slot. Reading material gives that renderer its own
        // material instance.
        GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_ClothTex", Resources.Load<Texture>("Clothes/Cloth_" + clothNumber));
    }
    //Collar
    public void ChangeCollar(int collarNumber)
    {
        // Race is reread from preferences on every call, keyed by the current pet index, e.g. key
        // Pet2Race when PetData.petToPlay is 2.
        ObscuredString petRace = ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Race");

        if (collar == null)
        {
            if (petRace == "Cat")
            {
                collar = Instantiate(Resources.Load("Prefabs/Collars/Collar_" + collarNumber), neckTransform.position, neckTransform.rotation) as GameObject;
                collar.transform.SetParent(neckTransform);
            }
            else if (petRace == "Dog")
            {
                collar = Instantiate(Resources.Load("Prefabs/Collars/Collar_" + collarNumber), neckTransform.position, neckTransform.rotation) as GameObject;
                collar.transform.SetParent(neckTransform);
                // Dog collars are scaled to 90% in the neck's local space after parenting.
                collar.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            }
            else
            {
                // With any race other than Cat or Dog no collar is made. In the else branch below,
                // an existing collar is then left in place.
                Debug.Log("Race error: " + petRace);
            }
        }
        else
        {
            if (petRace == "Cat")
            {
                Destroy(collar);
                collar = Instantiate(Resources.Load("Prefabs/Collars/Collar_" + collarNumber), neckTransform.position, neckTransform.rotation) as GameObject;
                collar.transform.SetParent(neckTransform);
            }
            else if (petRace == "Dog")
            {
                Destroy(collar);
                collar = Instantiate(Resources.Load("Prefabs/Collars/Collar_" + collarNumber), neckTransform.position, neckTransform.rotation) as GameObject;
                collar.transform.SetParent(neckTransform);
                collar.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            }
        }
    }
    //Socks
    public void ChangeSocks(int socksNumber)
    {
        GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_SocksTex", Resources.Load<Texture>("Socks/Socks_" + socksNumber));
    }
    //Skin
    public void ChangeSkin(int pSkin)
    {
        //Get Race
        string petRace = ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Race");
        // The texture path combines race and skin, e.g. race Dog and pSkin 3 load Fur/Fur_Dog_3.
        GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("Fur/Fur_" + petRace + "_" + pSkin));
    }

    IEnumerator LoadPetDataThread()
    {
        //Skin
        ObscuredInt petFur = ObscuredPrefs.GetInt("Pet" + PetData.petToPlay + "Fur");
        // Each yield return of a plain value waits one frame, spreading the preference reads and
        // texture load over several frames.
        yield return 0;

        //Get pet race
        ObscuredString petRace = ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Race");
        yield return 1;
        //Apply fur
        GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("Fur/Fur_" + petRace + "_" + petFur));
        yield return 2;

        //Give it pet name
        gameObject.name = ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Name");
    }

    IEnumerator LoadPetGearThread()
    {
        ObscuredString petRaceGear = ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Race");
        yield return 0;

        // Bone paths differ per rig: cat bones use cu_cat_ names and dog bones use cu_puppy_
        // names. Any other race leaves all slots unchanged.
        if (petRaceGear == "Cat")
        {
            if (headTransform == null)
            {
                // Find walks the slash-separated child path from the pet root and returns null if
                // any step is missing.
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
                // The neck slot is the neck1 bone itself rather than a named slot child.
                neckTransform = petTransform.Find("cu_cat_spine/cu_cat_spine1/cu_cat_spine2/cu_cat_neck0/cu_cat_neck1");
            }
        }
        else if (petRaceGear == "Dog")
        {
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
    }
}
