/*
 * Holds the minigame's window and label references, which the manager switches and writes by
 * index, and in Start fills the fixed labels with localized strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class Minigame_0_GUI_Manager : MonoBehaviour {
	public GameObject[] window;
	public Text[] label;
	
	public Image loadingBarImage;
	
	//===============================================================//
	//private void Start()
	//===============================================================//
	
	void Start () {
		label[0].text = LanguageManager.minigamesText[0];
		
		// Labels 6 and 10 share string 6, and labels 8 and 12 share string 4, so changing one of
		// those entries changes both labels.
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
