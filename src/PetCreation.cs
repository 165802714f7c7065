/*
 * Creates and deletes pets in five save slots from the main menu. The public fields hold the
 * player's choices. CreateNewPet saves them through PetData.SaveSlotData with fixed starting
 * stats, then updates that slot's menu label and PetData occupancy flag. DeleteOldPet clears the
 * label and flag and ends with PetData.EraseSlotData. Slots 0 to 4 use menuLabel entries 19, 20,
 * 21, 81 and 82.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PetCreation : MonoBehaviour {

    public MainMenuGUIManager mGUI;
    public ObscuredInt petGender;
    public ObscuredString petRace;
    public ObscuredInt petFurColour;
    public ObscuredString petName;

    /// <summary>
    /// Resets the choices to the same sentinel values EraseSlotData stores for an empty slot.
    /// </summary>
    void Start() {
		petGender = -1;
		petRace = "NoRace";
		petFurColour = -1;
		petName = "NoName";
    }

    public void CreateNewPet(int slot) {
			// Starting stats are level 1, exp 0, age 1, frags 0 and HP 100. This save happens for
			// any slot number, even one outside 0 to 4 that gets no label or flag below.
			PetData.SaveSlotData(slot, petRace, petGender, petFurColour, petName, 1, 0, 1, 0, 100);

			if (slot == 0) {
				// The numbers are appended as text. A Dog named Rex shows menuText[5] + " Rex", a
				// new line, then menuText[7] + "1 " + menuText[8] + "1", matching the saved level
				// and age of 1. A race other than Cat or Dog leaves the label unchanged but still
				// marks the slot taken.
				if(petRace == "Cat"){
					mGUI.menuLabel[19].text = LanguageManager.menuText[3] + " " + petName + "\n" +  LanguageManager.menuText[7] 
						+ 1 + " " + LanguageManager.menuText[8] + 1;
				}
				else if (petRace == "Dog"){
					mGUI.menuLabel[19].text = LanguageManager.menuText[5] + " " + petName + "\n" +  LanguageManager.menuText[7] 
						+ 1 + " " + LanguageManager.menuText[8] + 1;
				}
				PetData.petSlot0 = 1;
			} else if (slot == 1) {
				if(petRace == "Cat"){
					mGUI.menuLabel[20].text = LanguageManager.menuText[3] + " " + petName + "\n" +  LanguageManager.menuText[7] 
						+ 1 + " " + LanguageManager.menuText[8] + 1;
				}
				else if (petRace == "Dog"){
					mGUI.menuLabel[20].text = LanguageManager.menuText[5] + " " + petName + "\n" +  LanguageManager.menuText[7] 
						+ 1 + " " + LanguageManager.menuText[8] + 1;
				}
				PetData.petSlot1 = 1;
			} else if (slot == 2) {
				if(petRace == "Cat"){
					mGUI.menuLabel[21].text = LanguageManager.menuText[3] + " " + petName + "\n" +  LanguageManager.menuText[7] 
						+ 1 + " " + LanguageManager.menuText[8] + 1;
				}
				else if (petRace == "Dog"){
					mGUI.menuLabel[21].text = LanguageManager.menuText[5] + " " + petName + "\n" +  LanguageManager.menuText[7] 
						+ 1 + " " + LanguageManager.menuText[8] + 1;
				}
				PetData.petSlot2 = 1;
			} else if (slot == 3) {
				if(petRace == "Cat"){
					mGUI.menuLabel[81].text = LanguageManager.menuText[3] + " " + petName + "\n" +  LanguageManager.menuText[7] 
						+ 1 + " " + LanguageManager.menuText[8] + 1;
				}
				else if (petRace == "Dog"){
					mGUI.menuLabel[81].text = LanguageManager.menuText[5] + " " + petName + "\n" +  LanguageManager.menuText[7] 
						+ 1 + " " + LanguageManager.menuText[8] + 1;
				}
				PetData.petSlot3 = 1;
			} else if (slot == 4) {
				if(petRace == "Cat"){
					mGUI.menuLabel[82].text = LanguageManager.menuText[3] + " " + petName + "\n" +  LanguageManager.menuText[7] 
						+ 1 + " " + LanguageManager.menuText[8] + 1;
				}
				else if (petRace == "Dog"){
					mGUI.menuLabel[82].text = LanguageManager.menuText[5] + " " + petName + "\n" +  LanguageManager.menuText[7] 
						+ 1 + " " + LanguageManager.menuText[8] + 1;
				}
				PetData.petSlot4 = 1;
			}
    }

	public void DeleteOldPet(int slot){
		if (slot == 0) {
			mGUI.menuLabel[19].text = LanguageManager.menuText[0];
			PetData.petSlot0 = 0;
		} else if (slot == 1) {
			mGUI.menuLabel[20].text = LanguageManager.menuText[0];
			PetData.petSlot1 = 0;
		} else if (slot == 2) {
			mGUI.menuLabel[21].text = LanguageManager.menuText[0];
			PetData.petSlot2 = 0;
		} else if (slot == 3) {
			mGUI.menuLabel[81].text = LanguageManager.menuText[0];
			PetData.petSlot3 = 0;
		} else if (slot == 4) {
			mGUI.menuLabel[82].text = LanguageManager.menuText[0];
			PetData.petSlot4 = 0;
		}
		// Runs after the branch for any slot value, so an out-of-range slot still has its saved
		// keys reset, though no label or flag changes.
		PetData.EraseSlotData(slot);
	}
}
