/*
 * Runs one timed round: a countdown, then a clock that drains faster over time, and a payout at
 * the end. Start spawns the first ball. Button_Start_Minigame launches CountdownCounter, which
 * starts StartTimerThread and IncreaseTimeThread, and the clock dropping below zero calls
 * Stop_Minigame. The score is paid out as gems, a running Minigame5Score total and experience, by
 * Stop_Minigame or, when the round is left early, by Button_Restart or Button_Go_Home_Yes.
 * isGameEnded keeps a round from paying twice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class Minigame_5_Manager : MonoBehaviour {
	
	private AsyncOperation asyncLoading;
	private int startCounter;
    private int m_Score;

	public Minigame_5_GUI_Manager mGUI;
	public Transform playerTransform;
    public GameObject ball;
    public GameObject sparks;
    public Vector3[] spawnPos;
	public int timer;
	/// <summary>
	/// This is the amount taken off the timer per tick. It grows by one after 12 seconds and then
	/// every 20 seconds.
	/// </summary>
	public int seconds;
	private float exp;
	
	private bool isGameEnded;

    void Start() {

        // timeScale is global and survives scene loads, so a scene entered from a paused state
        // would otherwise stay frozen.
        Time.timeScale = 1;

        isGameEnded = false;

        asyncLoading = null;
	
		startCounter = 3;
        StartCoroutine("SpawnBallThread");
		seconds=1;
    }

    void SpawnBall() {

        StartCoroutine("SpawnBallThread");

    }

    /// <summary>
    /// Example: score 20 and timer 31 become 30 and 36.
    /// </summary>
    private void AddScoreAndTime() {

        m_Score=m_Score+10;
        mGUI.label[2].text = Mathf.FloorToInt(m_Score).ToString();

        timer = timer+5;
        mGUI.label[17].text = timer.ToString();

	}

    void Update() {

        // Escape steps back one level. With the loading window (7) closed, it closes the go-home
        // prompt (6) if open, else resumes from pause (4), else pauses.
        if (Input.GetKeyDown(KeyCode.Escape)) {

            if (!mGUI.window[7].activeSelf) {

                if (mGUI.window[6].activeSelf) {

                    Button_Go_Home_No();

                }
                else {

                    if (mGUI.window[4].activeSelf) {

                        Button_Continue();

                    }
                    else {

                        if (!mGUI.window[4].activeSelf) {

                            Button_Pause();

                        }

                    }

                }

            }

        }

        if (asyncLoading != null) {

            mGUI.loadingBarImage.fillAmount = MathFunc.Rounding(asyncLoading.progress, 3);

        }

    }
			
	public void Button_Start_Minigame() {

		timer = 60;
		mGUI.label[17].text=timer.ToString();

        mGUI.window[2].SetActive(false);
		mGUI.window[1].SetActive(true);
		StartCoroutine("CountdownCounter", 1f);

    }

	public void Button_Pause() {

        // At timeScale 0, WaitForSeconds in the countdown and timer coroutines does not complete,
        // so both freeze until Button_Continue.
        Time.timeScale = 0;

        mGUI.window[4].SetActive(true);
		mGUI.window[3].SetActive(false);	
	}

	public void Button_Continue() {

        Time.timeScale = 1;

        mGUI.window[4].SetActive(false);
		mGUI.window[3].SetActive(true);	
	}

	public void Button_Restart() {

        Time.timeScale = 1;

        // If Stop_Minigame already ran, the reward was paid there, and skipping it here prevents a
        // second payout.
        if (!isGameEnded) {
		
		if (m_Score > 0) {

                PetData.petGems = PetData.petGems + Mathf.FloorToInt(m_Score);
                PetData.SaveGems();

				ObscuredInt prevScore = ObscuredPrefs.GetInt("Minigame5Score");
				ObscuredPrefs.SetInt("Minigame5Score", Mathf.FloorToInt(m_Score+prevScore));

				// Integer division and the clamp keep experience between 1 and 1000. Example:
				// score 30 gives 15, and score 2500 gives 1000.
				exp = Mathf.Clamp(Mathf.FloorToInt(m_Score/2),1,1000);
				PetData.AddExp(exp);

			}

		mGUI.window[7].SetActive(true);

		}

		mGUI.window[0].SetActive(false);
		mGUI.window[1].SetActive(false);
		mGUI.window[2].SetActive(false);
		mGUI.window[3].SetActive(false);
		mGUI.window[4].SetActive(false);
		mGUI.window[5].SetActive(false);
		mGUI.window[6].SetActive(false);
		mGUI.window[7].SetActive(true);

        asyncLoading = SceneManager.LoadSceneAsync("04_Minigame_5");
        mGUI.loadingBarImage.fillAmount = MathFunc.Rounding(asyncLoading.progress, 3);
    }

	public void Button_Go_Home_Ask() {

		mGUI.window[6].SetActive(true);

	}

    public void Button_Go_Home_Yes() {

        Time.timeScale = 1;

        if (!isGameEnded) {

            if (m_Score > 0) {

				PetData.petGems = PetData.petGems + Mathf.FloorToInt(m_Score);
				PetData.SaveGems();

				ObscuredInt prevScore = ObscuredPrefs.GetInt("Minigame5Score");
				ObscuredPrefs.SetInt("Minigame5Score", Mathf.FloorToInt(m_Score+prevScore));

				exp = Mathf.Clamp(Mathf.FloorToInt(m_Score/2),1,1000);
				PetData.AddExp(exp);

			}

		}

        mGUI.window[0].SetActive(false);
		mGUI.window[1].SetActive(false);
		mGUI.window[2].SetActive(false);
		mGUI.window[3].SetActive(false);
		mGUI.window[4].SetActive(false);
		mGUI.window[5].SetActive(false);
		mGUI.window[6].SetActive(false);
		mGUI.window[7].SetActive(true);

		AdMob_Ads_Manager.ShowInterstitialAd();

        asyncLoading = SceneManager.LoadSceneAsync("02_MiniTown");
        mGUI.loadingBarImage.fillAmount = MathFunc.Rounding(asyncLoading.progress, 3);
    }

	public void Button_Go_Home_No() {

		mGUI.window[6].SetActive(false);

	}
	
	public void Stop_Minigame() {

		isGameEnded = true;

		StopCoroutine("IncreaseTimeThread");
		StopCoroutine("StartTimerThread");

		mGUI.label[3].text=Mathf.FloorToInt(m_Score).ToString();

		mGUI.window[0].SetActive(false);
		mGUI.window[5].SetActive(true);

		// The pet controller switches itself off when it receives this message.
		playerTransform.SendMessage("StopWalking");

            if (m_Score > 0) {

                PetData.petGems = PetData.petGems + Mathf.FloorToInt(m_Score);
                PetData.SaveGems();

				ObscuredInt prevScore = ObscuredPrefs.GetInt("Minigame5Score");
                ObscuredPrefs.SetInt("Minigame5Score", Mathf.FloorToInt(m_Score+prevScore));

				exp = Mathf.Clamp(Mathf.FloorToInt(m_Score/2),1,1000);
				PetData.AddExp(exp);

            }

        }

	private IEnumerator CountdownCounter (float waitTime) {
		
		yield return new WaitForSeconds(waitTime);
		
		startCounter = startCounter-1;
		mGUI.label[1].text = startCounter.ToString();
		
		// The label shows 2, 1, 0 and then -1. The game window opens on the tick that reaches -1,
		// about four seconds after the start.
		if (startCounter > -1) {

			StartCoroutine("CountdownCounter", 1f);

		}
		else {

			mGUI.window[0].SetActive(true);
			mGUI.window[1].SetActive(false);
			StartCoroutine("StartTimerThread", 1f);
            StartCoroutine("IncreaseTimeThread", 12f);

        }
		
	}

	private IEnumerator StartTimerThread (float waitTime) {

		yield return new WaitForSeconds(waitTime);

		// Example: timer 48 with seconds 2 gives 46. The round ends on the first tick that takes
		// the timer below zero.
		timer = timer-seconds;
		mGUI.label[17].text=timer.ToString();
	
		if (timer > -1) {
			
			StartCoroutine("StartTimerThread", 1f);
			
		}
		else {

			Stop_Minigame();

		}

	}

    private IEnumerator IncreaseTimeThread(float waitTime) {

        yield return new WaitForSeconds(waitTime);

        // Drain is 1 per second at first, 2 after about 12 seconds, 3 after about 32, and so on.
        seconds = seconds+1;

        StartCoroutine("IncreaseTimeThread", 20f);

    }

    private IEnumerator SpawnBallThread() {

        yield return 1;

        // Integer Range excludes its upper bound, so r is 0 to 3 and spawnPos needs at least four
        // entries.
        int r = UnityEngine.Random.Range(0, 4);

        Instantiate(sparks, spawnPos[r], Quaternion.identity);
        Instantiate(ball, spawnPos[r], transform.rotation);

    }

}
