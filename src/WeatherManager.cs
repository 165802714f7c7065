/*
 * Drives rain that follows the player's pet, on an object that survives scene loads. In
 * 02_MiniTown it looks for the pet every 2 seconds, then stays 18 units above it, updating every
 * 0.1 seconds. In that scene it also runs an endless cycle of dry spells of 180 to 600 seconds and
 * showers of 45 to 120 seconds. The online scenes only get the follow, without the cycle. When the
 * pet is gone, the follow loop switches the rain off and stops the cycle.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WeatherManager : MonoBehaviour
{
    public Transform playerTransform;
    public ParticleSystem rain;
    public AudioSource audioSource;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        SceneManager.sceneLoaded += OnLevelLoaded;
    }

    void OnLevelLoaded(Scene level, LoadSceneMode mode)
    {
        if (level.name == "02_MiniTown")
        {
            // The follow of the pet left behind would cancel the new cycle; SP_Random_Stop ends
            // any rain brought along, then starts the cycle.
            StopCoroutine("ChangePosition");
            StartCoroutine("LookingForPlayer", 2.0f);
            StartCoroutine("SP_Random_Stop", 0.0f);
        }
        else
        if (level.name == "03_MiniTown_OnLine")
        {
            StartCoroutine("MP_LookingForPlayer", 2.0f);
        }
        else
        if (level.name == "03_MiniTown_OnLine_No_PVP")
        {
            StartCoroutine("MP_LookingForPlayer", 2.0f);
        }
    }

    void StartRain()
    {
        if (playerTransform == null)
        {
            // The pet is found by the name Player_ plus the stored name of the pet in play; this
            // fills in a missing reference but does not start the follow.
            playerTransform = GameObject.Find("Player_" + ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Name"))?.transform;
            audioSource.Play();
            // EmissionModule is a struct whose setters write through to the particle system, so
            // changing this local copy switches emission.
            ParticleSystem.EmissionModule rainEm = rain.emission;
            rainEm.enabled = true;
        }
        else
        {
            audioSource.Play();
            ParticleSystem.EmissionModule rainEm = rain.emission;
            rainEm.enabled = true;
        }
    }

    void StopRain()
    {
        if (playerTransform == null)
        {
            playerTransform = GameObject.Find("Player_" + ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Name"))?.transform;
            audioSource.Stop();
            ParticleSystem.EmissionModule rainEm = rain.emission;
            rainEm.enabled = false;
        }
        else
        {
            audioSource.Stop();
            ParticleSystem.EmissionModule rainEm = rain.emission;
            rainEm.enabled = false;
        }
    }

    IEnumerator LookingForPlayer(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // The body runs only while no pet is known; a found pet starts the follow loop, otherwise
        // the search tries again 2 seconds later.
        if (playerTransform == null)
        {
            playerTransform = GameObject.Find("Player_" + ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Name"))?.transform;
            if (playerTransform)
            {
                StartCoroutine("ChangePosition", 0.1f);
            }
            else
            {
                StartCoroutine("LookingForPlayer", 2.0f);
            }
        }
    }

    IEnumerator MP_LookingForPlayer(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (playerTransform == null)
        {
            playerTransform = GameObject.Find("Player_" + ObscuredPrefs.GetString("Pet" + PetData.petToPlay + "Name"))?.transform;
            if (playerTransform)
            {
                StartCoroutine("ChangePosition", 0.1f);
            }
            else
            {
                StartCoroutine("MP_LookingForPlayer", 2.0f);
            }
        }
    }

    IEnumerator ChangePosition(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (playerTransform != null)
        {
            // Keeps the pet's x and z, raises y by 18, and reschedules itself every 0.1 seconds.
            transform.position = new Vector3(playerTransform.position.x, playerTransform.position.y + 18.0f, playerTransform.position.z);
            StartCoroutine("ChangePosition", 0.1f);
        }
        else
        {
            // A destroyed pet compares equal to null in Unity, for example after a scene change;
            // the rain is switched off and both cycle coroutines are stopped, which ends this
            // loop.
            audioSource.Stop();
            ParticleSystem.EmissionModule rainEm = rain.emission;
            rainEm.enabled = false;
            StopCoroutine("SP_Random_Start");
            StopCoroutine("SP_Random_Stop");
        }
    }

    IEnumerator SP_Random_Start(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        audioSource.Play();
        ParticleSystem.EmissionModule rainEm = rain.emission;
        rainEm.enabled = true;
        // For example, a start after 300 seconds schedules a stop 45 to 120 seconds later, and
        // that stop schedules the next start.
        StartCoroutine("SP_Random_Stop", Random.Range(45.0f, 120.0f));
    }

    IEnumerator SP_Random_Stop(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        audioSource.Stop();
        ParticleSystem.EmissionModule rainEm = rain.emission;
        rainEm.enabled = false;
        StartCoroutine("SP_Random_Start", Random.Range(180.0f, 600.0f));
    }
}
