/*
 * Holds the run's windows, labels, slider and loading bar, and on Start fills the fixed labels
 * from the language tables. Labels 1, 2 and 3 are not set here, because the manager writes the
 * countdown, the distance and the payout into them.
 */
using UnityEngine;
using UnityEngine.UI;

public class Minigame_4_GUI_Manager : MonoBehaviour {

	public GameObject[] window;
	
	public Text[] label;
	
	public Slider slider;
	
	public Image loadingBarImage;
	
	// Use this for initialization
	void Start () {
		label[0].text = LanguageManager.minigamesText[14];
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
	}
}
