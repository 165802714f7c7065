/*
 * Gives one gem per pickup and keeps a collected gem hidden for the rest of the day. The number
 * parsed from the object name picks its ObscuredPrefs key IsGemCollected_<n>. SpawnGem waits a few
 * frames, then shows the gem again on a new day or hides it if it was already taken today.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using UnityEngine;

public class Gem : MonoBehaviour
{
    public MiniTownGUI mGUI;

    ObscuredInt gemNum;
    ObscuredInt currentDay;
    ObscuredInt lastDay;
    ObscuredInt isGemCollected;

    bool result;
    int number;

    void Start()
    {
        // Drops the first four characters of the name, so Gem_12 gives 12; if parsing fails,
        // gemNum stays 0.
        result = int.TryParse(this.name.Remove(0, 4), out number);

        if (result)
        {
            gemNum = number;
        }
        else
        {
            Debug.LogWarning("Something went wrong");
        }

        StartCoroutine("SpawnGem");
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            PetData.petGems = PetData.petGems + 1;
            PetData.SaveGems();

            isGemCollected = 1;
            ObscuredPrefs.SetInt("IsGemCollected_" + gemNum, 1);

            mGUI.UpdateGemsAmount();

            this.gameObject.SetActive(false);
        }
    }

    IEnumerator SpawnGem()
    {
        yield return 0;                                     //waits till the next update
        currentDay = (DateTime.Today - DateTime.MinValue).Days;

        yield return 1;                                     //waits till the next update
        lastDay = ObscuredPrefs.GetInt("LastDayGem");

        yield return 2;                                     //waits till the next update
        isGemCollected = ObscuredPrefs.GetInt("IsGemCollected_" + gemNum);

        yield return 3;                                     //waits till the next update

        // On a new day, the shared LastDayGem and this gem's own flag are reset and the gem is
        // shown.
        if (currentDay != lastDay)
        {
            lastDay = currentDay;
            ObscuredPrefs.SetInt("LastDayGem", currentDay);
            isGemCollected = 0;
            ObscuredPrefs.SetInt("IsGemCollected_" + gemNum, 0);
            gameObject.SetActive(true);
        }
        else
        if (isGemCollected == 1)
        {
            gameObject.SetActive(false);
        }
    }
}
