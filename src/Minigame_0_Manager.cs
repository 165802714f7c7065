using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
	
public class Minigame_0_Manager : MonoBehaviour {
	private AsyncOperation asyncLoading;
	
	private Transform managerTransform;
	
	private int startCounter;
	private int m_Score;
	
	public Minigame_0_GUI_Manager mGUI;
	
	public Transform playerTransform;
	public GameObject tomato;
	private GameObject tomatoGo;
	private float tomatoSpeed;
	private float shootRatio;
	private float exp;
	private bool isGameEnded;
	
	//===============================================================//
	//private		void 	Start						()
	//				void	Update						()
	//public		void 	Button_Start_Minigame		()
	//public		void 	Button_Pause				()
	//public		void 	Button_Continue				()
	//public		void 	Button_Restart				()
	//public		void 	Button_Go_Home_Ask			()
	//public		void 	Button_Go_Home_Yes			()
	//public		void 	Button_Go_Home_No			()
	//public		void 	Add_Score					(int score)
	//public		void 	Stop_Minigame				()
	//private	 IEnumerator CountdownCounter			(float waitTime)
	//private	 IEnumerator	ShootTomato					(float waitTime)
	//private	 IEnumerator	IncreaseSpeed					(float waitTime)
	//===============================================================//
	
	void Start() {
		// Resets the time scale, since a reloaded scene may follow a pause that left it at 0.
		Time.timeScale = 1f;
		
		isGameEnded = false;
		asyncLoading = null;
		
		// With 3, the label shows 2, 1, 0, -1 before play begins, one second apart.
		startCounter = 3; //Counts down from 3 to 0 at the start of the game.
		
		managerTransform = transform; //Get transform component.
		
		tomatoSpeed = 6f; //Initial tomato speed.
		shootRatio = 1.2f; //Initial time in seconds between every tomato shots.
	}
	
	private void Update() {
		//Code for pressing esc, phone back button. Similarly inputs that from back in game.
		if(Input.GetKeyDown(KeyCode.Escape) && !mGUI.window[7].activeSelf) {
			if(mGUI.window[6].activeSelf) {
				Button_Go_Home_No();
			} else if(mGUI.window[4].activeSelf) {
				Button_Continue();
			} else if(!mGUI.window[4].activeSelf) {
				Button_Pause();
			}
		}
		
		//Smooth the display number on the loading screen.
		if(asyncLoading != null) {
			// The progress value is rounded to 3 digits before it fills the bar.
			mGUI.loadingBarImage.fillAmount = MathFunc.Rounding(asyncLoading.progress, 3);
		}
	}
	
	//Function: Minigame Start-------------------------------------//
	public void Button_Start_Minigame() {
		mGUI.window[2].SetActive(false);
		mGUI.window[1].SetActive(true);
		StartCoroutine("CountdownCounter", 1f);
	}
	
	//Function: Minigame Pause-------------------------------------//
	public void Button_Pause() {
		// timeScale 0 freezes WaitForSeconds and physics, so tomatoes and difficulty coroutines
		// stop too.
		Time.timeScale = 0f;
		mGUI.window[4].SetActive(true);
		mGUI.window[3].SetActive(false);
	}
	
	//Function: Minigame Continue----------------------------------//
	public void Button_Continue() {
		Time.timeScale = 1f;
		mGUI.window[4].SetActive(false);
		mGUI.window[3].SetActive(true);
	}
	
	//Function: Minigame Restart-----------------------------------//
	public void Button_Restart() {
		// Rewards only if Stop_Minigame has not already paid them, so a finished round is never
		// credited twice.
		if(!isGameEnded) {
			StopCoroutine("ShootTomato");
			
			if(m_Score > 0) {
				PetData.petGems += m_Score;
				PetData.SaveGems();
				
				int gems0Score = ObscuredPrefs.GetInt("Minigame0Score");
				ObscuredPrefs.SetInt("Minigame0Score", m_Score + gems0Score);
				
				// Integer division floors first; score 7 gives 3 exp, score 1 gives 0, which the
				// clamp raises to 1, capped at 1000.
				exp = Mathf.Clamp(Mathf.FloorToInt(m_Score/2), 1, 1000);
				PetData.AddExp(exp);
			}
		}
		
		// Must be restored before loading, or the new scene would start frozen.
		Time.timeScale = 1f;
		mGUI.window[0].SetActive(false);
		mGUI.window[1].SetActive(false);
		mGUI.window[2].SetActive(false);
		mGUI.window[3].SetActive(false);
		mGUI.window[4].SetActive(false);
		mGUI.window[5].SetActive(false);
		mGUI.window[6].SetActive(false);
		mGUI.window[7].SetActive(true);
		
		// Reloads this minigame scene; Update then drives the loading bar from asyncLoading.
		asyncLoading = SceneManager.LoadSceneAsync("04_Minigame_0", LoadSceneMode.Single);
		
		mGUI.loadingBarImage.fillAmount = MathFunc.Rounding(asyncLoading.progress, 3);
	}
	
	//Function: Go Home Ask----------------------------------------//
	public void Button_Go_Home_Ask() {
		mGUI.window[6].SetActive(true);
	}
	
	//Function: Go Home Yes----------------------------------------//
	public void Button_Go_Home_Yes() {
		Time.timeScale = 1f;
		
		if(!isGameEnded) {
			StopCoroutine("ShootTomato");
			
			if(m_Score > 0) {
				PetData.petGems += m_Score;
				PetData.SaveGems();
				
				int gems0Score = ObscuredPrefs.GetInt("Minigame0Score");
				ObscuredPrefs.SetInt("Minigame0Score", m_Score + gems0Score);
				
				exp = Mathf.Clamp(Mathf.FloorToInt(m_Score/2), 1, 1000);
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
		
		// Interstitial is requested before the town scene starts loading.
		AdMob_Ads_Manager.ShowInterstitialAd();
		asyncLoading = SceneManager.LoadSceneAsync("02_MiniTown", LoadSceneMode.Single);
		
		mGUI.loadingBarImage.fillAmount = MathFunc.Rounding(asyncLoading.progress, 3);
	}
	
	//Function: Go Home No-----------------------------------------//
	public void Button_Go_Home_No() {
		mGUI.window[6].SetActive(false);
	}
	
	//Function: Add Score to Counter-------------------------------//
	public void Add_Score(int score) {
		m_Score += score;
		mGUI.label[2].text = m_Score.ToString();
	}
	
	//Function: Stop the minigame----------------------------------//
	public void Stop_Minigame() {
		// Setting the flag first stops the restart and go-home buttons from paying the reward
		// again.
		isGameEnded = true;
		StopCoroutine("ShootTomato");
		
		mGUI.label[3].text = m_Score.ToString();
		
		mGUI.window[0].SetActive(false);
		mGUI.window[5].SetActive(true);
		
		if(m_Score > 0) {
			PetData.petGems += m_Score;
			PetData.SaveGems();
			
			int gems0Score = ObscuredPrefs.GetInt("Minigame0Score");
			ObscuredPrefs.SetInt("Minigame0Score", m_Score + gems0Score);
			
			exp = Mathf.Clamp(Mathf.FloorToInt(m_Score/2), 1, 1000);
			PetData.AddExp(exp);
		}
	}
	
	//Coroutine: Start Countdown Counter---------------------------//
	private IEnumerator CountdownCounter(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		
		//Counting down
		startCounter--;
		
		mGUI.label[1].text = startCounter.ToString();

		// Continues while the counter is 0 or more, then shows the play window and starts shooting
		// and difficulty ramps.
		if(startCounter > -1) {
			StartCoroutine("CountdownCounter", 1.0f);
		} else {
			mGUI.window[0].SetActive(true);
			mGUI.window[1].SetActive(false);
			// The coroutine reads shootRatio each time it restarts, so later ramps take effect.
			StartCoroutine("ShootTomato", shootRatio);
			StartCoroutine("IncreaseSpeed", 3f);
		}
	}
	
	//Coroutine: Shoot Tomato--------------------------------------//
	private IEnumerator ShootTomato(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		
		// Values 0 to 40 are 41 of 100, so about 41 percent of tomatoes aim at the player's x; the
		// rest land anywhere from -3.8 to 3.8.
		int chance = Random.Range(0, 100);
		
		if(chance <= 40) {
			tomatoGo = Instantiate(tomato, new Vector3(playerTransform.position.x,0.4f,-11), managerTransform.rotation) as GameObject;
		}
		else {
			tomatoGo = Instantiate(tomato, new Vector3(Random.Range(-3.8f, 3.8f), 0.4f, -11), managerTransform.rotation) as GameObject;
		}
		
		// SetSpeed is private on the tomato, so it is reached through SendMessage.
		tomatoGo.SendMessage("SetSpeed", tomatoSpeed);
		
		StartCoroutine("ShootTomato", shootRatio);
	}
	
	//Coroutine: Increase Speed------------------------------------//
	private IEnumerator IncreaseSpeed(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		
		// Speed rises 2 every 3 seconds from 6 and stops at 20 after 7 steps; the interval drops
		// 0.1 from 1.2 and stops once at or below 0.4.
		if(tomatoSpeed < 20f) {
			tomatoSpeed += 2f;
		}
		
		if(shootRatio > 0.4) {
			shootRatio -= 0.1f;
		}
		StartCoroutine("IncreaseSpeed", 3f);
	}
}
