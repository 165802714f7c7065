/*
 * Fills minigame one's screen labels with localized text when the scene starts, reading fixed
 * indices of LanguageManager.minigamesText and uiText. The window array and loading bar image are
 * public so Minigame_1_Manager can switch panels and show load progress.
 */
using UnityEngine.UI;
using UnityEngine;

public class Minigame_1_GUI_Manager : MonoBehaviour
{
	public GameObject[] window;
	public Text[] label;
	public Image loadingBarImage;

	void Start()
	{
		// Labels 1 to 3 are left untouched because the manager writes the countdown, live score
		// and final score into them.
		label[0].text = LanguageManager.minigamesText[10];

		label[4].text = LanguageManager.minigamesText[1];
		label[5].text = LanguageManager.minigamesText[2];
		label[6].text = LanguageManager.minigamesText[6];
		label[7].text = LanguageManager.minigamesText[3];
		label[8].text = LanguageManager.minigamesText[4];
		label[9].text = LanguageManager.minigamesText[5];
		label[10].text = LanguageManager.minigamesText[6];
		label[11].text = LanguageManager.minigamesText[7];
		label[12].text = LanguageManager.minigamesText[4];
		label[13].text = LanguageManager.minigamesText[8];
		label[14].text = LanguageManager.minigamesText[9];

		label[15].text = LanguageManager.uiText[3];

		label[16].text = LanguageManager.minigamesText[12];
		label[17].text = LanguageManager.minigamesText[12];
	}
}
