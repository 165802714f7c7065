/*
 * Holds the windows, labels and loading bar, and on Start fills the fixed labels from the language
 * tables, including an extra one at index 16. There is no slider, and labels 1 to 3 are not set
 * here.
 */
using UnityEngine;
using UnityEngine.UI;

public class Minigame_5_GUI_Manager : MonoBehaviour {

	public GameObject[] window;
	
	public Text[] label;
	
	public Image loadingBarImage;
	
	// Use this for initialization
	void Start () {
		label[0].text = LanguageManager.minigamesText[16];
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
		label[16].text = LanguageManager.minigamesText[15];
	}
}
