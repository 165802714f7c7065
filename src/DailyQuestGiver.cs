/*
 * Runs a daily minigame quest; Start does all its work only for the giver with ID 0. On a new
 * calendar day it rolls a fresh quest and clears the scores; on the same day it reloads the quest
 * and scores and checks whether the target is met. Quest, scores, last day and completion state
 * are kept in ObscuredPrefs. The state (0 open, 1 target reached, 2 reward taken) picks the
 * giver's text, the trigger opens either the reward or the quest window, and Button_AcceptReward
 * pays gems and stores state 2 until the next day.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DailyQuestGiver : MonoBehaviour
{
    /// <summary>
    /// Days are counted from DateTime.MinValue, so every new calendar day differs from the last.
    /// </summary>
    ObscuredInt currentDay;
    ObscuredInt lastDay;

    /// <summary>
    /// Only 0 and 2 are written under IsQuestCompleted_&lt;ID&gt;; state 1 is worked out again from
    /// the scores each time Start runs.
    /// </summary>
    ObscuredInt isQuestCompleted;
    public ObscuredInt questGiver_ID;
    public TextMesh questGiver_TextMesh;

    public MiniTownGUI mGUI;

    ObscuredInt quest;

    /// <summary>
    /// Index 0 to 5 of today's quest, which selects the minigame score, target and gem reward used
    /// below.
    /// </summary>
    ObscuredInt newQuest;

    ObscuredInt minigame0score;
    ObscuredInt minigame1score;
    ObscuredInt minigame2score;
    ObscuredInt minigame3score;
    ObscuredInt minigame4score;
    ObscuredInt minigame5score;

    void Start()
    {
        // DateTime.Today is local time, so the day number goes up by one at local midnight and
        // then no longer equals LastDayDailyQuest.
        currentDay = (DateTime.Today - DateTime.MinValue).Days;
        lastDay = ObscuredPrefs.GetInt("LastDayDailyQuest");
        isQuestCompleted = ObscuredPrefs.GetInt("IsQuestCompleted_" + questGiver_ID);

        // Any other ID skips the texture, the day check and the sign text altogether.
        if (questGiver_ID == 0)
        {
            GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("Fur/Fur_Cat_7"));
            if (currentDay != lastDay)
            {
                isQuestCompleted = 0;
                // The int overload of Random.Range excludes 6, giving quests 0 to 5; the reroll
                // makes sure the new quest is never the same as yesterday's.
                newQuest = UnityEngine.Random.Range(0, 6);
                quest = ObscuredPrefs.GetInt("Quest");
                if (newQuest == quest)
                {
                    do
                    {
                        newQuest = UnityEngine.Random.Range(0, 6);
                    } while (newQuest == quest);
                }

                // Scores are zeroed in memory and in prefs, so only scores made today count toward
                // the new target.
                minigame0score = 0;
                minigame1score = 0;
                minigame2score = 0;
                minigame3score = 0;
                minigame4score = 0;
                minigame5score = 0;

                ObscuredPrefs.SetInt("Minigame0Score", 0);
                ObscuredPrefs.SetInt("Minigame1Score", 0);
                ObscuredPrefs.SetInt("Minigame2Score", 0);
                ObscuredPrefs.SetInt("Minigame3Score", 0);
                ObscuredPrefs.SetInt("Minigame4Score", 0);
                ObscuredPrefs.SetInt("Minigame5Score", 0);
                ObscuredPrefs.SetInt("IsQuestCompleted_" + questGiver_ID, 0);

                ObscuredPrefs.SetInt("Quest", newQuest);
                // Saving the day last makes every later Start on the same day reload the quest
                // instead of rolling again.
                ObscuredPrefs.SetInt("LastDayDailyQuest", currentDay);
            }
			else
            {
                newQuest = ObscuredPrefs.GetInt("Quest");

                minigame0score = ObscuredPrefs.GetInt("Minigame0Score");
                minigame1score = ObscuredPrefs.GetInt("Minigame1Score");
                minigame2score = ObscuredPrefs.GetInt("Minigame2Score");
                minigame3score = ObscuredPrefs.GetInt("Minigame3Score");
                minigame4score = ObscuredPrefs.GetInt("Minigame4Score");
                minigame5score = ObscuredPrefs.GetInt("Minigame5Score");

                // Targets: quest 0 needs 200, 1 needs 100, 2 needs 400, 3 needs 300, 4 needs 400
                // and 5 needs 500 in its minigame; OnTriggerEnter repeats this table, so both must
                // change together. For example, quest 3 with Minigame3Score 320 gives state 1.
                if (isQuestCompleted != 2)
                {
                    if (newQuest == 0 && minigame0score >= 200)
                    {
                        isQuestCompleted = 1;
                    }
                    else
                    if (newQuest == 1 && minigame1score >= 100)
                    {
                        isQuestCompleted = 1;
                    }
                    else
                    if (newQuest == 2 && minigame2score >= 400)
                    {
                        isQuestCompleted = 1;
                    }
                    else
                    if (newQuest == 3 && minigame3score >= 300)
                    {
                        isQuestCompleted = 1;
                    }
                    else
                    if (newQuest == 4 && minigame4score >= 400)
                    {
                        isQuestCompleted = 1;
                    }
                    else
                    if (newQuest == 5 && minigame5score >= 500)
                    {
                        isQuestCompleted = 1;
                    }
                }
            }

            // The sign shows uiText 7 while the quest is open, 8 once the target is met and 9
            // after the reward is taken.
            if (isQuestCompleted == 0)
            {
                questGiver_TextMesh.text = LanguageManager.uiText[7];
            }
            else
            if (isQuestCompleted == 1)
            {
                questGiver_TextMesh.text = LanguageManager.uiText[8];
            }
            else
            {
                questGiver_TextMesh.text = LanguageManager.uiText[9];
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Once the reward is taken, touching the giver does nothing until a new day resets the
        // state.
        if (isQuestCompleted != 2)
        {
            if (other.tag == "Player")
            {
                // When the target is met, label 49 shows the reward (50, 75, 100, 75, 100, 100 for
                // quests 0 to 5) and window 15 replaces window 0; these amounts must match
                // Button_AcceptReward.
                if (newQuest == 0 && minigame0score >= 200)
                {
                    mGUI.label[49].text = "50";
                    mGUI.window[0].SetActive(false);
                    mGUI.window[15].SetActive(true);
                }
                else
                if (newQuest == 1 && minigame1score >= 100)
                {
                    mGUI.label[49].text = "75";
                    mGUI.window[0].SetActive(false);
                    mGUI.window[15].SetActive(true);
                }
                else
                if (newQuest == 2 && minigame2score >= 400)
                {
                    mGUI.label[49].text = "100";
                    mGUI.window[0].SetActive(false);
                    mGUI.window[15].SetActive(true);
                }
                else
                if (newQuest == 3 && minigame3score >= 300)
                {
                    mGUI.label[49].text = "75";
                    mGUI.window[0].SetActive(false);
                    mGUI.window[15].SetActive(true);
                }
                else
                if (newQuest == 4 && minigame4score >= 400)
                {
                    mGUI.label[49].text = "100";
                    mGUI.window[0].SetActive(false);
                    mGUI.window[15].SetActive(true);
                }
                else
                if (newQuest == 5 && minigame5score >= 500)
                {
                    mGUI.label[49].text = "100";
                    mGUI.window[0].SetActive(false);
                    mGUI.window[15].SetActive(true);
                }
                else
                if (isQuestCompleted == 0)
                {
                    // While the quest is still open, window 14 shows the quest text, then uiText
                    // 47 and today's score, read from the same Minigame<n>Score key that Start
                    // uses.
                    mGUI.label[9].text = LanguageManager.dailyQuestText[newQuest] + "\n\n" + LanguageManager.uiText[47] + ObscuredPrefs.GetInt("Minigame" + newQuest + "Score");
                    mGUI.window[0].SetActive(false);
                    mGUI.window[14].SetActive(true);
                }
            }
        }
    }

    public void Button_AcceptReward()
    {
        mGUI.window[0].SetActive(true);
        mGUI.window[15].SetActive(false);
        // Pays the same amount that label 49 showed; for example, quest 2 adds 100 gems.
        if (newQuest == 0)
        {
            PetData.petGems = PetData.petGems + 50;
            PetData.SaveGems();
        }
        else
        if (newQuest == 1)
        {
            PetData.petGems = PetData.petGems + 75;
            PetData.SaveGems();
        }
        else
        if (newQuest == 2)
        {
            PetData.petGems = PetData.petGems + 100;
            PetData.SaveGems();
        }
        else
        if (newQuest == 3)
        {
            PetData.petGems = PetData.petGems + 75;
            PetData.SaveGems();
        }
        else
        if (newQuest == 4)
        {
            PetData.petGems = PetData.petGems + 100;
            PetData.SaveGems();
        }
        else
        if (newQuest == 5)
        {
            PetData.petGems = PetData.petGems + 100;
            PetData.SaveGems();
        }
        mGUI.UpdateGemsAmount();
        // Storing 2 under this giver's key stops the reward being paid twice in a day; Start
        // writes 0 over it when the day changes.
        isQuestCompleted = 2;
        ObscuredPrefs.SetInt("IsQuestCompleted_" + questGiver_ID, 2);
        questGiver_TextMesh.text = LanguageManager.uiText[9];
    }
}
