/*
 * Runs a timing minigame in which a GUI slider sweeps back and forth after a countdown, and each
 * click turns the slider's position into a speed grade that is sent to the pet by message. Pause,
 * continue, restart and return-home are handled by switching entries of the GUI window array, and
 * the progress of an async scene load is shown on a loading bar. Stop_Minigame receives a reward,
 * credits it as gems, adds it to the saved score total and grants experience. The pet and the four
 * bot transforms must be assigned before the countdown ends, because the countdown sends them
 * start messages.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;


public class Minigame_3_Manager : MonoBehaviour {

	/// <summary>
	/// Non-null only once a restart or home load has begun; from then on Update copies its progress
	/// into the loading bar every frame.
	/// </summary>
	private AsyncOperation asyncLoading = null;

	/// <summary>
	/// Decremented once per second by CountdownCounter; play begins when it reaches -1, so four
	/// seconds after the start button.
	/// </summary>
	private int startCounter;

	public Minigame_3_GUI_Manager mGUI;

	public Transform playerTransform;

	public Transform[] playerBot;

	private float exp;

	private bool isGameEnded;

	/// <summary>
	/// The scale that Button_Continue restores after a pause; Start sets it to 1.
	/// </summary>
	private float timeScale;

	private bool isGameStarted;

	/// <summary>
	/// Direction of the slider sweep: true moves it up, false moves it down.
	/// </summary>
	private bool incValue;

	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		timeScale = 1;
		isGameEnded = false;
		asyncLoading = null;
		startCounter = 3;
		incValue = true;
	}
	
	// Update is called once per frame
	void Update () {

		// Escape is ignored while window 7 (shown during scene loads) is active. Otherwise it
		// closes the home prompt (window 6) first, then resumes from the pause window (4), and
		// only then opens pause.
		if (Input.GetKeyDown(KeyCode.Escape) && mGUI.window[7].activeSelf == false)
		{
			if (mGUI.window[6].activeSelf)
			{	
				Button_Go_Home_No();
			}
			else if (mGUI.window[4].activeSelf)
			{
				Button_Continue();
			}
			else if (mGUI.window[4].activeSelf == false)
			{
				Button_Pause();
			}
		}
		
		if (asyncLoading != null)
		{
			mGUI.loadingBarImage.fillAmount = MathFunc.Rounding(asyncLoading.progress, 3);
		}
		
		// The slider turns at 100 and at 0 and moves 32 units per scaled second, so one sweep
		// takes about 3.1 seconds and stops while paused.
		if (isGameEnded == false && isGameStarted)
		{
			if (mGUI.slider.value >= 100)
			{
				incValue = false;
			}
			else if (mGUI.slider.value <= 0)
			{
				incValue = true;
			}
			
			if (incValue == false)
			{
				mGUI.slider.value -= Time.deltaTime * 32;
			}
			else if (incValue == true)
			{
				mGUI.slider.value += Time.deltaTime * 32;
			}
		}
		
		// The bands are symmetric around the middle: 44 to 57 gives grade 0 (the fastest in the
		// pet controller), 25 to 44 and 57 to 76 give 1, 13 to 25 and 76 to 88 give 2, and the
		// edges give 3. For example, a click at 60 falls in 57 to 76 and sends grade 1. Every hit
		// resets the slider to 0.
		if (Input.GetMouseButtonDown(0) && isGameStarted)
		{			
			if (mGUI.slider.value < 13)
			{
				playerTransform.SendMessage("SpeedUp", 3);
				mGUI.slider.value = 0;
			}
			else if (mGUI.slider.value >= 13 && mGUI.slider.value < 25)
			{
				playerTransform.SendMessage("SpeedUp", 2);
				mGUI.slider.value = 0;
			}
			else if (mGUI.slider.value >= 25 && mGUI.slider.value < 44)
			{
				playerTransform.SendMessage("SpeedUp", 1);
				mGUI.slider.value = 0;
			}
			else if (mGUI.slider.value >= 44 && mGUI.slider.value < 57)
			{
				playerTransform.SendMessage("SpeedUp", 0);
				mGUI.slider.value = 0;
			}
			else if (mGUI.slider.value >= 57 && mGUI.slider.value < 76)
			{
				playerTransform.SendMessage("SpeedUp", 1);
				mGUI.slider.value = 0;
			}
			else if (mGUI.slider.value >= 76 && mGUI.slider.value < 88)
			{
				playerTransform.SendMessage("SpeedUp", 2);
				mGUI.slider.value = 0;
			}
			// This is a separate if, not an else-if, but it cannot fire twice, because each
			// earlier branch has already reset the slider to 0.
			if (mGUI.slider.value >= 88)
			{
				playerTransform.SendMessage("SpeedUp", 3);
				mGUI.slider.value = 0;
			}
		}
	}
	
	public void Button_Start_Minigame()
	{
		mGUI.window[2].SetActive(false);
		mGUI.window[1].SetActive(true);
		StartCoroutine("CountdownCounter", 1f);
	}

	public void Button_Pause()
	{
		// A time scale of 0 also freezes the slider sweep and any pending WaitForSeconds.
		Time.timeScale  = 0;
		mGUI.window[4].SetActive(true);
		mGUI.window[3].SetActive(false);
	}
	
	public void Button_Continue()
	{
		Time.timeScale  = timeScale;
		mGUI.window[4].SetActive(false);
		mGUI.window[3].SetActive(true);
	}

	public void Button_Restart()
	{
		Time.timeScale  = 1;

		mGUI.window[0].SetActive(false);
		mGUI.window[1].SetActive(false);
		mGUI.window[2].SetActive(false);
		mGUI.window[3].SetActive(false);
		mGUI.window[4].SetActive(false);
		mGUI.window[5].SetActive(false);
		mGUI.window[6].SetActive(false);
		mGUI.window[7].SetActive(true);
		
		// Update keeps filling the bar while this operation runs; the line after it sets the first
		// value straight away.
		asyncLoading = SceneManager.LoadSceneAsync("04_Minigame_3",  LoadSceneMode.Single);
		mGUI.loadingBarImage.fillAmount = MathFunc.Rounding(asyncLoading.progress, 3);
	}
	
	public void Button_Go_Home_Ask()
	{
		mGUI.window[6].SetActive(true);
	}
	
	public void Button_Go_Home_Yes()
	{
		Time.timeScale  = 1;

		mGUI.window[0].SetActive(false);
		mGUI.window[1].SetActive(false);
		mGUI.window[2].SetActive(false);
		mGUI.window[3].SetActive(false);
		mGUI.window[4].SetActive(false);
		mGUI.window[5].SetActive(false);
		mGUI.window[6].SetActive(false);
		mGUI.window[7].SetActive(true);

		AdMob_Ads_Manager.ShowInterstitialAd();
		
		asyncLoading = SceneManager.LoadSceneAsync("02_MiniTown",  LoadSceneMode.Single);
		mGUI.loadingBarImage.fillAmount = MathFunc.Rounding(asyncLoading.progress, 3);
	}
	
	public void Button_Go_Home_No()
	{
		mGUI.window[6].SetActive(false);
	}	

	/// <summary>
	/// isGameEnded stops the slider sweep. Gems are credited for any reward, but the saved total
	/// and experience change only when the reward is positive. Experience is the integer half of
	/// the reward clamped to 1..1000: reward 7 gives 3, and reward 1 gives 0, raised to 1.
	/// </summary>
	public void Stop_Minigame(int reward)
	{
		isGameEnded = true;
		
		StopCoroutine("IncreaseTime");
		
		PetData.petGems += Mathf.FloorToInt(reward);
		PetData.SaveGems();
		mGUI.label[3].text = Mathf.FloorToInt(reward).ToString();

		mGUI.window[0].SetActive(false);
		mGUI.window[5].SetActive(true);

		playerTransform.SendMessage("StopWalking");
		
		if (reward > 0)
		{
			ObscuredInt obscuredScore = ObscuredPrefs.GetInt("Minigame3Score");
			ObscuredPrefs.SetInt("Minigame3Score", Mathf.FloorToInt(reward + obscuredScore));

			exp = Mathf.Clamp(Mathf.FloorToInt(reward/2), 1, 1000);
			
			PetData.AddExp(exp);
		}
	}

	/// <summary>
	/// Re-starts itself by name each second until startCounter passes 0; the label shows 2, 1, 0
	/// and then -1 just before the play window replaces the countdown window.
	/// </summary>
	IEnumerator CountdownCounter(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		
		startCounter -= 1;
		mGUI.label[1].text = startCounter.ToString();
		
		if (startCounter > -1)
		{
			StartCoroutine("CountdownCounter", 1f);
		}
		else
		{

			isGameStarted = true;

			mGUI.window[0].SetActive(true);
			mGUI.window[1].SetActive(false);

			playerTransform.SendMessage("StartWalking");
			
			playerBot[0].SendMessage("StartRun");
			playerBot[1].SendMessage("StartRun");
			playerBot[2].SendMessage("StartRun");
			playerBot[3].SendMessage("StartRun");
		}
	}
}
