/*
 * Runs a distance minigame: after a countdown the pet's z position is read each frame as the
 * score. Stop_Minigame, called by the finish and obstacle triggers, turns the floored score into
 * gems, a saved score total and experience. Restart and go-home pay out the same way if the run
 * has not ended yet, then load a scene asynchronously with the progress shown on a loading bar.
 * Escape and pause work by switching GUI windows and the time scale.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;


public class Minigame_4_Manager : MonoBehaviour {

	private AsyncOperation asyncLoading = null;

	private int startCounter;
	
	public Minigame_4_GUI_Manager mGUI;

	public Transform playerTransform;

	/// <summary>
	/// Updated only during play and frozen once isGameEnded is set; every payout is floored from
	/// it.
	/// </summary>
	private float m_Score;

	private float exp;

	private bool isGameEnded;

	private float timeScale;

	private bool isGameStarted;

	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		timeScale = 1;
		isGameEnded = false;
		asyncLoading = null;
		startCounter = 3;
	}
	
	// Update is called once per frame
	void Update () {

		// Escape is ignored during loading (window 7); otherwise it closes the home prompt,
		// resumes from pause, or opens pause, in that order.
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
		
		if (isGameEnded == false && isGameStarted)
		{
			// The score is the pet's z position, which starts at 1.5, so the distance shown starts
			// at 1, not 0.
			m_Score = playerTransform.position.z;
			mGUI.label[2].text = Mathf.FloorToInt(m_Score).ToString();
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

		// This guard stops a finished run from being paid twice. Before the countdown ends m_Score
		// is 0, so nothing is credited and no experience is granted.
		if (isGameEnded == false)
		{

			ObscuredInt coinsAmount = Mathf.FloorToInt(m_Score);
			
			PetData.petGems += coinsAmount;
			PetData.SaveGems();
			mGUI.label[3].text = coinsAmount.ToString();
			
			mGUI.window[0].SetActive(false);
			mGUI.window[5].SetActive(true);
			
			playerTransform.SendMessage("StopWalking");
			
			if (coinsAmount > 0)
			{
				ObscuredInt obscuredScore = ObscuredPrefs.GetInt("Minigame4Score");
				ObscuredPrefs.SetInt("Minigame4Score", coinsAmount + obscuredScore);
				// Integer half of the coins, clamped to 1..1000: 25 coins give 12 experience, and
				// 1 coin gives 0, raised to 1.
				exp = Mathf.Clamp(Mathf.FloorToInt(coinsAmount/2), 1, 1000);
				
				PetData.AddExp(exp);
			}
		}

		// Every window is hidden except the loading window, whose bar Update fills until the
		// reload completes.
		mGUI.window[0].SetActive(false);
		mGUI.window[1].SetActive(false);
		mGUI.window[2].SetActive(false);
		mGUI.window[3].SetActive(false);
		mGUI.window[4].SetActive(false);
		mGUI.window[5].SetActive(false);
		mGUI.window[6].SetActive(false);
		mGUI.window[7].SetActive(true);
		
		asyncLoading = SceneManager.LoadSceneAsync("04_Minigame_4",  LoadSceneMode.Single);
		mGUI.loadingBarImage.fillAmount = MathFunc.Rounding(asyncLoading.progress, 3);
	}
	
	public void Button_Go_Home_Ask()
	{
		mGUI.window[6].SetActive(true);
	}
	
	public void Button_Go_Home_Yes()
	{
		Time.timeScale  = 1;

		// Same payout as in Button_Restart, done before leaving so that an unfinished run still
		// earns what it covered.
		if (isGameEnded == false)
		{

			ObscuredInt coinsAmount = Mathf.FloorToInt(m_Score);
			
			PetData.petGems += coinsAmount;
			PetData.SaveGems();
			mGUI.label[3].text = coinsAmount.ToString();
			
			mGUI.window[0].SetActive(false);
			mGUI.window[5].SetActive(true);
			
			playerTransform.SendMessage("StopWalking");
			
			if (coinsAmount > 0)
			{
				ObscuredInt obscuredScore = ObscuredPrefs.GetInt("Minigame4Score");
				ObscuredPrefs.SetInt("Minigame4Score", coinsAmount + obscuredScore);
				exp = Mathf.Clamp(Mathf.FloorToInt(coinsAmount/2), 1, 1000);
				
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
		
		asyncLoading = SceneManager.LoadSceneAsync("02_MiniTown",  LoadSceneMode.Single);
		mGUI.loadingBarImage.fillAmount = MathFunc.Rounding(asyncLoading.progress, 3);
	}
	
	public void Button_Go_Home_No()
	{
		mGUI.window[6].SetActive(false);
	}	

	/// <summary>
	/// Setting isGameEnded first freezes m_Score and makes the buttons skip their own payout. For
	/// example, a pet stopped at z 42.7 earns 42 gems, adds 42 to the saved total and gains 21
	/// experience.
	/// </summary>
	public void Stop_Minigame()
	{
		isGameEnded = true;

		ObscuredInt coinsAmount = Mathf.FloorToInt(m_Score);
		
		PetData.petGems += coinsAmount;
		PetData.SaveGems();
		mGUI.label[3].text = coinsAmount.ToString();
		
		mGUI.window[0].SetActive(false);
		mGUI.window[5].SetActive(true);

		playerTransform.SendMessage("StopWalking");

		if (coinsAmount > 0)
		{
			ObscuredInt obscuredScore = ObscuredPrefs.GetInt("Minigame4Score");
			ObscuredPrefs.SetInt("Minigame4Score", coinsAmount + obscuredScore);
			exp = Mathf.Clamp(Mathf.FloorToInt(coinsAmount/2), 1, 1000);
			
			PetData.AddExp(exp);
		}
	}

	/// <summary>
	/// Counts down from 3 once per second and starts the run when the counter reaches -1; there are
	/// no bots to start here.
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
		}
	}
}
