/*
 * Runs the walking minigame. At scene start it scatters obstacles along the track; after the start
 * button's countdown it sends StartWalking to the pet and raises the game speed every ten seconds.
 * The score is the pet's forward z position, read every frame. Stop_Minigame, Button_Restart and
 * Button_Go_Home_Yes pay out its floored value as gems, as a Minigame2Score total and as
 * experience, and isGameEnded keeps the buttons from repeating a payout. Both buttons show window
 * 7 and start a scene load whose progress Update feeds to the loading bar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class Minigame_2_Manager : MonoBehaviour
{
	private AsyncOperation asyncLoading;
	private int startCounter;
	/// <summary>
	/// timeScale holds the current sped-up game speed separately from Time.timeScale, so that
	/// Button_Continue can restore it after a pause has set Time.timeScale to zero.
	/// </summary>
	private float m_Score, exp, timeScale;
	private bool isGameEnded;
	public Minigame_2_GUI_Manager mGUI;
	public Transform playerTransform;
	public Transform[] obstaclesArray;

	void Start()
	{
		Time.timeScale = 1;
		timeScale = 1;
		isGameEnded = false;
		asyncLoading = null;
		startCounter = 3;
		StartCoroutine("BuildObstacles");
	}

	void Update()
	{
		// Escape is ignored during loading. Otherwise it closes the home prompt, resumes from
		// pause, or pauses, in that order of priority.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (!mGUI.window[7].activeSelf)
			{
				if (mGUI.window[6].activeSelf)
				{
					Button_Go_Home_No();
				}
				else if (mGUI.window[4].activeSelf)
				{
					Button_Continue();
				}
				else if (!mGUI.window[4].activeSelf)
				{
					Button_Pause();
				}
			}
		}

		if (asyncLoading != null)
		{
			mGUI.loadingBarImage.fillAmount = MathFunc.Rounding(asyncLoading.progress, 3);
		}

		if (playerTransform != null)
		{
			// The score is distance walked: the pet spawns at z 0, so at z 10.7 the label shows
			// 10.
			m_Score = playerTransform.position.z;
			mGUI.label[2].text = Mathf.FloorToInt(m_Score).ToString();
		}
	}

	public void Button_Start_Minigame()
	{
		mGUI.window[2].SetActive(false);
		mGUI.window[1].SetActive(true);
		StartCoroutine("CountdownCounter", 1.0f);
	}

	public void Button_Pause()
	{
		// Zeroing the time scale also freezes IncreaseTime's wait, so time spent paused does not
		// bring the next speed-up closer.
		Time.timeScale = 0.0f;
		mGUI.window[4].SetActive(true);
		mGUI.window[3].SetActive(false);
	}

	public void Button_Continue()
	{
		// Resumes at the current sped-up rate rather than at 1.
		Time.timeScale = timeScale;
		mGUI.window[4].SetActive(false);
		mGUI.window[3].SetActive(true);
	}

	public void Button_Restart()
	{
		Time.timeScale = 1.0f;

		// A game that had not ended pays out here; a finished game was paid by Stop_Minigame.
		if (!isGameEnded)
		{
			if (m_Score > 0)
			{
				PetData.petGems = PetData.petGems + Mathf.FloorToInt(m_Score);
				PetData.SaveGems();

				ObscuredInt minigameScore = ObscuredPrefs.GetInt("Minigame2Score");
				// The sum is floored after adding, so a stored total of 40 plus a score of 9.6 is
				// saved as 49.
				ObscuredPrefs.SetInt("Minigame2Score", Mathf.FloorToInt(m_Score + minigameScore));

				// m_Score is a float, so a score of 9.6 gives 4.8, floored to 4. Any score under 2
				// still earns 1 exp, and scores from 2002 up are capped at 1000.
				exp = Mathf.Clamp(Mathf.FloorToInt(m_Score / 2), 1, 1000);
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
		// Reloading this scene restarts the run with fresh obstacles and a time scale of 1.
		asyncLoading = SceneManager.LoadSceneAsync("04_Minigame_2");
		mGUI.loadingBarImage.fillAmount = MathFunc.Rounding(asyncLoading.progress, 3);
	}

	public void Button_Go_Home_Ask()
	{
		mGUI.window[6].SetActive(true);
	}

	public void Button_Go_Home_Yes()
	{
		Time.timeScale = 1.0f;

		if (!isGameEnded && m_Score > 0)
		{
			PetData.petGems = PetData.petGems + Mathf.FloorToInt(m_Score);
			PetData.SaveGems();

			ObscuredInt minigameGems = ObscuredPrefs.GetInt("Minigame2Score");
			ObscuredPrefs.SetInt("Minigame2Score", Mathf.FloorToInt(m_Score + minigameGems));

			exp = Mathf.Clamp(Mathf.FloorToInt(m_Score / 2), 1, 1000);
			PetData.AddExp(exp);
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

	public void Button_Go_Home_No()
	{
		mGUI.window[6].SetActive(false);
	}

	/// <summary>
	/// Called by Minigame_2_PetCollider when the pet hits an obstacle. Stopping IncreaseTime
	/// freezes the speed level, and StopWalking halts the pet so its z value and the score stop
	/// changing.
	/// </summary>
	public void Stop_Minigame()
	{
		isGameEnded = true;
		StopCoroutine("IncreaseTime");
		mGUI.label[3].text = Mathf.FloorToInt(m_Score).ToString();
		mGUI.window[0].SetActive(false);
		mGUI.window[5].SetActive(true);
		playerTransform.SendMessage("StopWalking");

		if (m_Score > 0)
		{
			PetData.petGems = PetData.petGems + Mathf.FloorToInt(m_Score);
			PetData.SaveGems();

			ObscuredInt minigameGems = ObscuredPrefs.GetInt("Minigame2Score");
			ObscuredPrefs.SetInt("Minigame2Score", Mathf.FloorToInt(m_Score + minigameGems));

			exp = Mathf.Clamp(Mathf.FloorToInt(m_Score / 2), 1, 1000);
			PetData.AddExp(exp);
		}
	}

	/// <summary>
	/// Shows 2, 1 and 0 one second apart. On the fourth tick the counter reaches -1, so window 0
	/// replaces the countdown, the pet starts walking and the first speed-up is scheduled ten
	/// seconds later.
	/// </summary>
	IEnumerator CountdownCounter(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		startCounter--;
		mGUI.label[1].text = startCounter.ToString();
		
		if (startCounter > -1)
		{
			StartCoroutine("CountdownCounter", 1.0f);
		}
		else
		{
			mGUI.window[0].SetActive(true);
			mGUI.window[1].SetActive(false);
			playerTransform.SendMessage("StartWalking");
			StartCoroutine("IncreaseTime", 10.0f);
		}
	}

	/// <summary>
	/// After one frame it places a random obstacle every 4 units from z 4 to z 108, 27 in all.
	/// Random.Range(0, 13) picks among indices 0 to 12, so obstaclesArray needs at least 13
	/// entries.
	/// </summary>
	IEnumerator BuildObstacles()
	{
		yield return 1;

		for (int i = 4; i < 112; i += 4)
		{
			Instantiate(obstaclesArray[Random.Range(0, 13)], new Vector3(0, 0, i), Quaternion.identity);
		}
	}

	/// <summary>
	/// Each tick adds 0.5, giving 1.5, 2 and 2.5 after three ticks. Because the wait is in scaled
	/// time, each later step comes sooner in real time; the second arrives about 6.7 real seconds
	/// after the first.
	/// </summary>
	IEnumerator IncreaseTime(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		Time.timeScale += 0.5f;
		timeScale = Time.timeScale;

		StartCoroutine("IncreaseTime", 10.0f);
	}
}
