/*
 * Runs the online town's screen: it fills localized texts at start, shows connection status until
 * the client is in a room, forwards button presses to the pet as SendMessage calls, keeps cooldown
 * timers, and takes the player back to the offline town. Panels and texts live in the window and
 * label arrays, so each index used here names one fixed slot that the scene must provide. Every
 * cooldown pairs a bool with fill images that Update drains and a delayed coroutine clears. Pet
 * buttons need onlinePet, which the spawner sets after joining.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MiniTownOnLine_UI : MonoBehaviour
{
	/// <summary>
	/// Non-null only while the offline town loads; Update mirrors its progress on loadingBar.
	/// </summary>
	public AsyncOperation asyncLoading;

	public TextMesh[] parkTextMesh;

	public TextMesh slideTextMesh;

	public TextMesh offLineTownTextMesh;

	public TextMesh[] appartmentEntrance;

	public TextMesh[] appartmentExit;

	/// <summary>
	/// The local pet; every pet button sends its messages here.
	/// </summary>
	public GameObject onlinePet;

	public GameObject[] window;

	public Text[] label;

	public InputField chatInput;

	public Image loadingBar;

	public Image[] cdFX;

	public Image[] emotionsCDFX;

	/// <summary>
	/// Read by Update to choose the status text; nothing in this class sets ccuMax or noInternet.
	/// </summary>
	[HideInInspector]
	public bool ccuMax;

	[HideInInspector]
	public bool noInternet;

	/// <summary>
	/// Latched true on the first frame the client is found in a room, which freezes the status
	/// texts and swaps window 0 for window 1.
	/// </summary>
	private bool isPlayerJoined;

	public MiniTownOnLine_Manager minitownOnLineManager;

	private bool buttonsOnCD;

	private bool chatOnCD;

	private bool attackOnCD;

	private bool emotionsOnCD;

	public Button ressurect_Button;

	/// <summary>
	/// Only 0 lets the apartment buttons move the pet.
	/// </summary>
	public int apartment;

	private void Start()
	{
		asyncLoading = null;
		if (minitownOnLineManager == null)
		{
			minitownOnLineManager = GetComponent<MiniTownOnLine_Manager>();
		}
		// Slots 0, 1, 5 and 19 are filled later by Update, UpdatePlayersOnLine and the camera
		// manager.
		label[4].text = LanguageManager.uiText[3];
		label[6].text = LanguageManager.uiText[6];
		label[2].text = LanguageManager.onlineText[11];
		label[7].text = LanguageManager.uiText[10];
		label[8].text = LanguageManager.uiText[21];
		label[9].text = LanguageManager.uiText[34];
		label[10].text = LanguageManager.uiText[35];
		label[11].text = LanguageManager.uiText[67];
		label[12].text = LanguageManager.uiText[68];
		label[13].text = LanguageManager.uiText[69];
		label[14].text = LanguageManager.uiText[72];
		label[15].text = LanguageManager.uiText[73];
		label[16].text = LanguageManager.uiText[61];
		label[17].text = LanguageManager.uiText[74];
		label[18].text = LanguageManager.onlineText[16];
		label[20].text = LanguageManager.onlineText[16];
		label[21].text = LanguageManager.onlineText[20];
		label[22].text = LanguageManager.onlineText[21];
		label[23].text = LanguageManager.onlineText[22];
		label[24].text = LanguageManager.uiText[16];
		label[25].text = LanguageManager.uiText[16];
		label[26].text = LanguageManager.uiText[91];
		label[27].text = LanguageManager.uiText[92];
		for (int i = 0; i < parkTextMesh.Length; i++)
		{
			parkTextMesh[i].text = LanguageManager.onlineText[15];
		}
		slideTextMesh.text = LanguageManager.onlineText[17];
		offLineTownTextMesh.text = LanguageManager.onlineText[19];
		appartmentEntrance[0].text = LanguageManager.uiText[90];
		appartmentExit[0].text = LanguageManager.uiText[60];
		// The banner and its window 5 start shown unless ads are turned off.
		if (!AdMob_Ads_Manager.isAdsDisabled)
		{
			Banner_Show();
		}
		else
		{
			Banner_Hide();
		}
	}

	private void Update()
	{
		if (!isPlayerJoined)
		{
			if (!ccuMax)
			{
				// While waiting, no internet overrides the connecting text, reaching the Joined
				// state ends the wait for good, and a full server shows its own message instead.
				label[0].text = LanguageManager.onlineText[0] + GetConnectingDots();
				label[1].text = LanguageManager.onlineText[3];
				if (noInternet)
				{
					label[0].text = LanguageManager.onlineText[6];
					label[1].text = LanguageManager.onlineText[4];
				}
				else if (PhotonNetwork.connectionStateDetailed == ClientState.Joined)
				{
					label[0].text = LanguageManager.onlineText[1];
					window[0].SetActive(false);
					window[1].SetActive(true);
					isPlayerJoined = true;
				}
			}
			else if (ccuMax)
			{
				label[0].text = LanguageManager.onlineText[5];
				label[1].text = LanguageManager.onlineText[4];
			}
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Button_Arrow_Back();
		}
		// Fill drains 0.33 per second, so a full image empties in about 3 s, in step with the 3 s
		// StopCD and StopEmotionCD; chat and attack drain 0.5 per second to match their 2 s
		// timers.
		if (buttonsOnCD)
		{
			cdFX[0].fillAmount -= 0.33f * Time.deltaTime;
			cdFX[1].fillAmount -= 0.33f * Time.deltaTime;
			cdFX[2].fillAmount -= 0.33f * Time.deltaTime;
			cdFX[3].fillAmount -= 0.33f * Time.deltaTime;
		}
		if (emotionsOnCD)
		{
			for (int i = 0; i < emotionsCDFX.Length; i++)
			{
				emotionsCDFX[i].fillAmount -= 0.33f * Time.deltaTime;
			}
		}
		if (chatOnCD)
		{
			cdFX[4].fillAmount -= 0.5f * Time.deltaTime;
		}
		if (attackOnCD)
		{
			cdFX[5].fillAmount -= 0.5f * Time.deltaTime;
		}
		if (asyncLoading != null)
		{
			loadingBar.fillAmount = MathFunc.Rounding(asyncLoading.progress, 3);
		}
	}

	public void Button_Send_Chat_Message()
	{
		if (minitownOnLineManager == null)
		{
			return;
		}
		string text = chatInput.text;
		// Empty text, a single space, or an active chat cooldown ends without sending.
		if (text == string.Empty || text == " " || chatOnCD)
		{
			return;
		}
		// Text that BadWordsManager flags opens warning window 6 and keeps the input; otherwise
		// the message is posted under the player's name, the field is cleared and moved back down,
		// and chat locks for 2 s.
		if (!BadWordsManager.IsSpecialCharacter(text))
		{
			minitownOnLineManager.PostChatMessage(PhotonNetwork.playerName, text);
			text = string.Empty;
			chatInput.text = string.Empty;
			Input_Field_Set(1);
			cdFX[4].fillAmount = 1f;
			chatOnCD = true;
			StartCoroutine("StopChatCD", 2f);
		}
		else
		{
			window[6].SetActive(true);
		}
	}

	public void Button_Close_Censored_Word_Warning()
	{
		window[6].SetActive(false);
	}

	public void Button_Arrow_Back()
	{
		// Closes one layer per press, checked in the order 12, 8, 4, 3; if none is open nothing
		// happens.
		if (window[12].activeSelf)
		{
			window[1].SetActive(true);
			window[12].SetActive(false);
		}
		else if (window[8].activeSelf)
		{
			window[8].SetActive(false);
		}
		else if (window[4].activeSelf)
		{
			window[4].SetActive(false);
			window[3].SetActive(true);
		}
		else if (window[3].activeSelf)
		{
			// Leaving the pause menu restores the banner that Button_Pause_Menu hid.
			if (!AdMob_Ads_Manager.isAdsDisabled)
			{
				Banner_Show();
			}
			window[3].SetActive(false);
			window[1].SetActive(true);
		}
	}

	public void Button_Pause_Menu()
	{
		Banner_Hide();
		window[0].SetActive(false);
		window[1].SetActive(false);
		window[3].SetActive(true);
	}

	public void Button_Quit_To_OffLine_Ask()
	{
		window[3].SetActive(false);
		window[4].SetActive(true);
	}

	public void Button_Quit_To_OffLine_Yes()
	{
		// HP is saved only for a pet this client owns.
		if (onlinePet != null && onlinePet.GetComponent<PhotonView>().isMine)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Pet" + PetData.petToPlay + "HP", onlinePet.GetComponent<MultiplayerPet_Init>().petHP);
		}
		// While in a room the leave notice is posted first and the disconnect runs 0.3 s later in
		// DisconnectPlayerFromGame; otherwise the offline town loads at once.
		if (PhotonNetwork.connectionStateDetailed == ClientState.Joined)
		{
			Announce_Disconnected_Player(PhotonNetwork.playerName);
			StartCoroutine("DisconnectPlayerFromGame", 0.3f);
			return;
		}
		PhotonNetwork.Disconnect();
		window[0].SetActive(false);
		window[2].SetActive(true);
		window[4].SetActive(false);
		window[12].SetActive(false);
		AdMob_Ads_Manager.ShowInterstitialAd();
		// Keeping the operation lets Update draw its progress on the loading bar.
		asyncLoading = SceneManager.LoadSceneAsync("02_MiniTown");
	}

	public void Button_Slide_Yes()
	{
		Debug.Log("Slide: YES");
		window[8].SetActive(false);
		onlinePet.SendMessage("DoSlide");
	}

	public void Button_Slide_No()
	{
		window[8].SetActive(false);
	}

	public void Button_Slide_2_Yes()
	{
		Debug.Log("Slide 2: YES");
		window[11].SetActive(false);
		onlinePet.SendMessage("DoSlide2");
	}

	public void Button_Slide_2_No()
	{
		window[11].SetActive(false);
	}

	public void Button_Zoom_Camera(int cZoom)
	{
		Camera.main.SendMessage("ZoomCamera", cZoom);
	}

	private void Banner_Hide()
	{
		// Stopping the pending reshow first means repeated hide presses restart the 45 s wait
		// instead of stacking reshows.
		StopCoroutine("ShowBannerThread");
		AdMob_Ads_Manager.HideBanner();
		window[5].SetActive(false);
	}

	private void Banner_Show()
	{
		AdMob_Ads_Manager.ShowBanner();
		window[5].SetActive(true);
	}

	public void Button_Banner_Hide()
	{
		Banner_Hide();
		// The banner returns after 45 s.
		StartCoroutine("ShowBannerThread", 45f);
	}

	public void Announce_New_Player(string petName)
	{
		if (minitownOnLineManager != null)
		{
			string joinedText = LanguageManager.onlineText[13];
			// Name and message are wrapped in one color tag that opens in the first part and
			// closes in the second.
			minitownOnLineManager.AnnounceChatMessage("<color=#64e000>" + petName, joinedText + "</color>");
		}
	}

	public void Announce_Disconnected_Player(string petName)
	{
		if (minitownOnLineManager != null)
		{
			string leftText = LanguageManager.onlineText[14];
			minitownOnLineManager.AnnounceChatMessage("<color=#e00000>" + petName, leftText + "</color>");
		}
	}

	public void UpdatePlayersOnLine()
	{
		label[5].text = LanguageManager.onlineText[12] + PhotonNetwork.playerList.Length;
	}

	public void Button_Jump()
	{
		onlinePet.SendMessage("DoJump");
	}

	public void Button_Pet_Dash()
	{
		onlinePet.SendMessage("DoDash");
	}

	public void Button_Pet_Walk()
	{
		onlinePet.SendMessage("DoWalk");
		// SendMessage runs DoWalk at once, so walking already holds the new state when the label
		// is chosen.
		if (!onlinePet.GetComponent<MultiplayerPet_Controller>().walking)
		{
			label[17].text = LanguageManager.uiText[74];
		}
		else if (onlinePet.GetComponent<MultiplayerPet_Controller>().walking)
		{
			label[17].text = LanguageManager.uiText[75];
		}
	}

	public void Button_Pet_Fly()
	{
		onlinePet.SendMessage("DoFly");
	}

	public void Button_Pet_Do_Command(int cmd)
	{
		// One command per 3 s: the four command icons fill, the panel closes and StopCD clears the
		// lock.
		if (!buttonsOnCD)
		{
			onlinePet.SendMessage("DoCommand", cmd);
			for (int i = 0; i < 4; i++)
			{
				cdFX[i].fillAmount = 1f;
				buttonsOnCD = true;
				StartCoroutine("StopCD", 3f);
				Button_Command_Panel(1);
			}
		}
	}

	public void Button_Attack()
	{
		// Attack locks for 2 s, with icon 5 as its timer.
		if (!attackOnCD)
		{
			cdFX[5].fillAmount = 1f;
			attackOnCD = true;
			StartCoroutine("StopAttackCD", 2f);
			onlinePet.SendMessage("DoAttack");
		}
	}

	public void Button_Rise_From_The_Dead()
	{
		onlinePet.SendMessage("Ressurect");
	}

	private IEnumerator StopCD(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		buttonsOnCD = false;
		for (int i = 0; i < 4; i++)
		{
			cdFX[i].fillAmount = 0f;
		}
	}

	private IEnumerator StopChatCD(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		chatOnCD = false;
		cdFX[4].fillAmount = 0f;
	}

	private IEnumerator StopAttackCD(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		attackOnCD = false;
		cdFX[5].fillAmount = 0f;
	}

	public void Button_Pet_Do_Sound()
	{
		onlinePet.SendMessage("DoSound");
	}

	/// <summary>
	/// Reached by SendMessage from the spawner.
	/// </summary>
	private void SetFlyButton()
	{
		StartCoroutine("SetFlyButtonThread", 0.2f);
	}

	private IEnumerator SetFlyButtonThread(float waitTime)
	{
		// After 0.2 s the fly button window 7 shows unless the pet's wings object is named
		// Wings_0(Clone).
		yield return new WaitForSeconds(waitTime);
		if (onlinePet != null)
		{
			MultiplayerPet_Init petInit = onlinePet.GetComponent<MultiplayerPet_Init>();
			if (petInit.wings.name != "Wings_0(Clone)")
			{
				window[7].SetActive(true);
			}
			else
			{
				window[7].SetActive(false);
			}
		}
	}

	private IEnumerator ShowBannerThread(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		Banner_Show();
	}

	private IEnumerator DisconnectPlayerFromGame(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		// If still connected, the disconnect happens here and this coroutine loads no scene; only
		// when already disconnected does the offline town start loading.
		if (PhotonNetwork.connectionState == ConnectionState.Connected)
		{
			window[0].SetActive(false);
			window[2].SetActive(true);
			window[4].SetActive(false);
			window[12].SetActive(false);
			AdMob_Ads_Manager.ShowInterstitialAd();
			PhotonNetwork.Disconnect();
		}
		else
		{
			window[0].SetActive(false);
			window[4].SetActive(false);
			window[3].SetActive(false);
			window[12].SetActive(false);
			window[2].SetActive(true);
			AdMob_Ads_Manager.ShowInterstitialAd();
			asyncLoading = SceneManager.LoadSceneAsync("02_MiniTown");
		}
		// Both paths end with the connecting and game windows hidden.
		window[0].SetActive(false);
		window[1].SetActive(false);
	}

	private IEnumerator UpdatePlayerOnLineTimeOut(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		UpdatePlayersOnLine();
		// Restarts itself, giving a refresh every 15 s once begun.
		StartCoroutine("UpdatePlayerOnLineTimeOut", 15f);
	}

	public void Input_Field_Set(int chatField)
	{
		// 0 lifts the field to y 896; any other value returns it to y 80.
		if (chatField == 0)
		{
			chatInput.GetComponent<RectTransform>().anchoredPosition = new Vector2(-112f, 896f);
		}
		else
		{
			chatInput.GetComponent<RectTransform>().anchoredPosition = new Vector2(-112f, 80f);
		}
	}

	private string GetConnectingDots()
	{
		string dots = string.Empty;
		// Cycles through 0 to 3 dots, each count lasting 1/3 s: at 1.0 s, 3.0 % 4 gives 3 dots; at
		// 1.5 s, 4.5 % 4 = 0.5 floors to 0.
		int dotCount = Mathf.FloorToInt(Time.timeSinceLevelLoad * 3f % 4f);
		for (int i = 0; i < dotCount; i++)
		{
			dots += ".";
		}
		return dots;
	}

	public void Button_Pet_Send_Emotion(int emo)
	{
		// Emotions share one 3 s lock; all their icons fill and the emotion panel closes.
		if (!emotionsOnCD)
		{
			onlinePet.SendMessage("DoEmotion", emo);
			for (int i = 0; i < emotionsCDFX.Length; i++)
			{
				emotionsCDFX[i].fillAmount = 1f;
				emotionsOnCD = true;
				StartCoroutine("StopEmotionCD", 3f);
				Button_Emotion_Panel(1);
			}
		}
	}

	public void Button_Command_Panel(int commandPanel)
	{
		// 0 opens, 1 closes, other values do nothing; Button_Emotion_Panel follows the same rule.
		if (commandPanel == 0)
		{
			window[13].SetActive(true);
		}
		else if (commandPanel == 1)
		{
			window[13].SetActive(false);
		}
	}

	public void Button_Emotion_Panel(int emoPanel)
	{
		if (emoPanel == 0)
		{
			window[14].SetActive(true);
		}
		else if (emoPanel == 1)
		{
			window[14].SetActive(false);
		}
	}

	public void Button_Apartment_Enter(int mode)
	{
		// Mode 0 teleports only when apartment is 0, placing the camera 4 above the pet so the
		// follow starts close rather than easing in from far away; mode 1 only closes prompt
		// window 15.
		if (mode == 0)
		{
			if (apartment == 0)
			{
				onlinePet.transform.position = new Vector3(150f, 0.2f, 94f);
				Camera.main.transform.position = new Vector3(150f, 4.2f, 94f);
				window[1].SetActive(true);
				window[15].SetActive(false);
			}
		}
		else if (mode == 1)
		{
			window[1].SetActive(true);
			window[15].SetActive(false);
		}
	}

	public void Button_Apartment_Exit(int mode)
	{
		if (mode == 0)
		{
			if (apartment == 0)
			{
				// Exit mirrors entry: the pet lands at (-11, 0.5, 94.5), the camera 4.2 above it,
				// and window 16 closes.
				onlinePet.transform.position = new Vector3(-11f, 0.5f, 94.5f);
				Camera.main.transform.position = new Vector3(-11f, 4.7f, 94.5f);
				window[1].SetActive(true);
				window[16].SetActive(false);
			}
		}
		else if (mode == 1)
		{
			window[1].SetActive(true);
			window[16].SetActive(false);
		}
	}

	private IEnumerator StopEmotionCD(float waitTime)
	{
		// Clears the lock even if the icons have not fully drained.
		yield return new WaitForSeconds(waitTime);
		emotionsOnCD = false;
		for (int i = 0; i < emotionsCDFX.Length; i++)
		{
			emotionsCDFX[i].fillAmount = 0f;
		}
	}
}
