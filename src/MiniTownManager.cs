using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Offline town controls, the twin of MiniTownOnLine_UI: the pet's actions are sent by name to the
/// spawned pet, and the town's minigame, portal, pause, exp store and gem store windows are
/// handled here. Window and label slots are the MiniTownGUI indices set in the Inspector.
/// </summary>
public class MiniTownManager : MonoBehaviour
{
	public AsyncOperation asyncLoading;

	[HideInInspector]
	public GameObject petPlayer;

	public MiniTownGUI mGUI;

	private void Start()
	{
		asyncLoading = null;
		if (mGUI == null)
		{
			mGUI = GameObject.FindGameObjectWithTag("GuiManager").GetComponent<MiniTownGUI>();
		}
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Button_Back();
		}
		if (asyncLoading != null)
		{
			mGUI.loadingBar.fillAmount = MathFunc.Rounding(asyncLoading.progress, 3);
		}
	}

	/// <summary>
	/// Saves the daily catch, which Dog_Cyber reads at the next start, and shows the catch text.
	/// </summary>
	public void Cyber_Dog_Caught()
	{
		ObscuredPrefs.SetInt("CyberDogCaught", 1);
		mGUI.label[77].gameObject.SetActive(true);
	}

	public void Button_Jump()
	{
		petPlayer.SendMessage("Jump");
	}

	public void Button_Pet_Dash()
	{
		petPlayer.SendMessage("Dash");
	}

	public void Button_Pet_Walk()
	{
		petPlayer.SendMessage("Walk");
		if (!petPlayer.GetComponent<SP_PetController>().walking)
		{
			mGUI.label[74].text = LanguageManager.uiText[74];
		}
		else
		{
			mGUI.label[74].text = LanguageManager.uiText[75];
		}
	}

	public void Button_Pet_Fly()
	{
		petPlayer.SendMessage("Fly");
	}

	public void Button_Sleep()
	{
		if (!petPlayer.GetComponent<SP_PetController>().isSleeping)
		{
			petPlayer.SendMessage("Go_Sleep");
			mGUI.label[67].text = LanguageManager.uiText[62];
		}
		else
		{
			petPlayer.SendMessage("Wake_Up");
			mGUI.label[67].text = LanguageManager.uiText[61];
		}
	}

	public void Button_Eat()
	{
		if (!petPlayer.GetComponent<SP_PetController>().isEating)
		{
			petPlayer.SendMessage("Do_Eat");
			mGUI.label[68].text = LanguageManager.uiText[64];
		}
		else
		{
			petPlayer.SendMessage("Stop_Eat");
			mGUI.label[68].text = LanguageManager.uiText[63];
		}
	}

	public void Button_Bathroom()
	{
		if (!petPlayer.GetComponent<SP_PetController>().isPooing)
		{
			petPlayer.SendMessage("Do_Poo");
			mGUI.label[69].text = LanguageManager.uiText[64];
		}
		else
		{
			petPlayer.SendMessage("Stop_Poo");
			mGUI.label[69].text = LanguageManager.uiText[65];
		}
	}

	/// <summary>
	/// Minigame N loads as scene "04_Minigame_N" behind the loading window, as MainMenu starts the
	/// town.
	/// </summary>
	public void Button_Start_Minigame(int minigame)
	{
		mGUI.window[0].SetActive(false);
		mGUI.window[4].SetActive(false);
		mGUI.window[2].SetActive(true);
		AdMob_Ads_Manager.ShowInterstitialAd();
		asyncLoading = SceneManager.LoadSceneAsync("04_Minigame_" + minigame, LoadSceneMode.Single);
	}

	/// <summary>
	/// The portal's server choice, as MainMenu.Button_Select_Server: 0 is the peaceful town, 1 the
	/// battle town.
	/// </summary>
	public void Button_Select_Server(int server)
	{
		if (server != 0 && server != 1)
		{
			Debug.Log("Can't select server");
			return;
		}
		mGUI.loadingBar.fillAmount = 1f;
		mGUI.window[0].SetActive(false);
		mGUI.window[28].SetActive(false);
		mGUI.window[2].SetActive(true);
		AdMob_Ads_Manager.ShowInterstitialAd();
		PhotonNetwork.LoadLevel(server == 0 ? "03_MiniTown_OnLine_No_PVP" : "03_MiniTown_OnLine");
	}

	public void Button_Pause_Menu()
	{
		AdMob_Ads_Manager.HideBanner();
		mGUI.window[0].SetActive(false);
		mGUI.window[1].SetActive(true);
	}

	public void Button_Continue()
	{
		AdMob_Ads_Manager.ShowBanner();
		mGUI.window[1].SetActive(false);
		mGUI.window[0].SetActive(true);
	}

	public void Button_Quit_To_Main_Menu()
	{
		mGUI.window[1].SetActive(false);
		mGUI.window[2].SetActive(true);
		AdMob_Ads_Manager.ShowInterstitialAd();
		asyncLoading = SceneManager.LoadSceneAsync("01_MainMenu", LoadSceneMode.Single);
	}

	/// <summary>
	/// Offers 0 to 5 are the ones labels 30 to 35 show: 200, 600, 1000, 2000, 6000 and 10000 exp,
	/// each for half as many gems.
	/// </summary>
	public void Button_Buy_Exp(int offer)
	{
		int[] expAmount = { 200, 600, 1000, 2000, 6000, 10000 };
		int price = expAmount[offer] / 2;
		if (PetData.petGems >= price)
		{
			PetData.petGems = PetData.petGems - price;
			PetData.SaveGems();
			PetData.AddExp(expAmount[offer]);
			mGUI.UpdateExpBar();
			mGUI.UpdateShopLevel();
			mGUI.UpdateGemsAmount();
		}
		else
		{
			mGUI.label[36].text = LanguageManager.uiText[32];
		}
	}

	/// <summary>
	/// The same product ids as MainMenu.Button_InAppStore_Buy_Gems; the result arrives through
	/// InAppBillingManager.
	/// </summary>
	public void Button_Buy_Gems(int pack)
	{
		InAppBillingManager.DoPurchase("play_market_gems_pack_" + pack);
	}

	public void Button_Close_Quest_Window()
	{
		mGUI.window[14].SetActive(false);
		mGUI.window[0].SetActive(true);
	}

	public void Button_Close_Purchase_Window()
	{
		mGUI.window[16].SetActive(false);
	}

	/// <summary>
	/// Back closes the topmost open window: the purchase result, the quest window, then the pause
	/// menu.
	/// </summary>
	public void Button_Back()
	{
		if (mGUI.window[16].activeSelf)
		{
			Button_Close_Purchase_Window();
		}
		else if (mGUI.window[14].activeSelf)
		{
			Button_Close_Quest_Window();
		}
		else if (mGUI.window[1].activeSelf)
		{
			Button_Continue();
		}
	}

	private void SetFlyButton()
	{
		StartCoroutine("SetFlyButtonThread", 0.2f);
	}

	private IEnumerator SetFlyButtonThread(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		if (petPlayer != null)
		{
			PetInit petInit = petPlayer.GetComponent<PetInit>();
			// Any wings other than "Wings_0(Clone)" can fly and show the fly button.
			mGUI.window[7].SetActive(petInit.wings.name != "Wings_0(Clone)");
		}
	}
}
