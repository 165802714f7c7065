/*
 * Runs the jump minigame. The start button opens a countdown, and when it ends the arrow is
 * flagged as started, after which each click sends DoJump to the pet. Score arrives through
 * Add_Score, and Stop_Minigame, Button_Restart and Button_Go_Home_Yes each pay it out as gems, as
 * a running Minigame1Score total and as experience; isGameEnded stops the two buttons from paying
 * again after a stop. Both buttons then show window 7 and load a scene asynchronously, and Update
 * copies the load progress into the loading bar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class Minigame_1_Manager : MonoBehaviour
{
	/// <summary>
	/// Null until a scene load begins; once set, Update polls it every frame to fill the loading
	/// bar.
	/// </summary>
	private AsyncOperation asyncLoading;
	private int startCounter;
	private int m_Score;
	private float exp;
	/// <summary>
	/// Set by Stop_Minigame so the exit buttons skip the payout it has already made.
	/// </summary>
	private bool isGameEnded;
	public Minigame_1_GUI_Manager mGUI;
	public Transform playerTransform;
	public Minigame_1_Arrow arrow;

	void Start()
	{
		Time.timeScale = 1;
		isGameEnded = false;
		asyncLoading = null;
		startCounter = 3;
	}

	void Update()
	{
		// Escape does nothing while window 7, the window shown during scene loading, is active.
		// Otherwise it closes the home prompt first, then resumes if paused, and pauses in any
		// other case.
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

		// Clicks only count after the countdown sets arrow.isGameStarted, and they stop counting
		// once Stop_Minigame clears it.
		if (Input.GetMouseButtonDown(0) && arrow.isGameStarted)
		{
			playerTransform.SendMessage("DoJump");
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
		// A time scale of 0 also freezes WaitForSeconds coroutines, so the countdown halts while
		// the pause window is shown.
		Time.timeScale = 0.0f;
		mGUI.window[4].SetActive(true);
		mGUI.window[3].SetActive(false);
	}

	public void Button_Continue()
	{
		Time.timeScale = 1.0f;
		mGUI.window[4].SetActive(false);
		mGUI.window[3].SetActive(true);
	}

	public void Button_Restart()
	{
		Time.timeScale = 1.0f;

		if (!isGameEnded && m_Score > 0)
		{
			PetData.petGems = PetData.petGems + m_Score;
			PetData.SaveGems();

			ObscuredInt minigameScore = ObscuredPrefs.GetInt("Minigame1Score");
			ObscuredPrefs.SetInt("Minigame1Score", (m_Score + minigameScore));

			// The division is integer, so a score of 7 gives 3 exp. A score of 1 gives 0, which is
			// clamped up to 1, and scores from 2002 up are capped at 1000.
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
		// Reloading this same scene restarts the minigame. The bar is set once here, and Update
		// keeps it moving until the switch.
		asyncLoading = SceneManager.LoadSceneAsync("04_Minigame_1");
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
			PetData.petGems = PetData.petGems + m_Score;
			PetData.SaveGems();

			ObscuredInt minigameGems = ObscuredPrefs.GetInt("Minigame1Score");
			ObscuredPrefs.SetInt("Minigame1Score", (m_Score + minigameGems));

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
	/// Keeps the running total that the live label shows and that every payout path reads.
	/// </summary>
	public void Add_Score(int score)
	{
		m_Score += score;
		mGUI.label[2].text = m_Score.ToString();
	}

	/// <summary>
	/// Called by Minigame_1_PetCollider when the arrow reaches the pet. It shows the final score in
	/// window 5, stops accepting jumps and pays out any positive score.
	/// </summary>
	public void Stop_Minigame()
	{
		isGameEnded = true;
		mGUI.label[3].text = m_Score.ToString();
		mGUI.window[0].SetActive(false);
		mGUI.window[5].SetActive(true);
		arrow.isGameStarted = false;

		if (m_Score > 0)
		{
			PetData.petGems = PetData.petGems + m_Score;
			PetData.SaveGems();

			ObscuredInt minigameGems = ObscuredPrefs.GetInt("Minigame1Score");
			ObscuredPrefs.SetInt("Minigame1Score", (m_Score + minigameGems));

			exp = Mathf.Clamp(Mathf.FloorToInt(m_Score / 2), 1, 1000);
			PetData.AddExp(exp);
		}
	}

	/// <summary>
	/// The counter starts at 3 and the coroutine reschedules itself each second, showing 2, 1 and
	/// 0. On the fourth tick the counter reaches -1, so instead of rescheduling, window 0 replaces
	/// countdown window 1 and the arrow is flagged as started, about four seconds after the button
	/// press.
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
			arrow.isGameStarted = true;
		}
	}
}
