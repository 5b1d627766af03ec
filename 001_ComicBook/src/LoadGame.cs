/*
 * Fills the load panel's save-slot buttons from SaveManager and loads a game when a used slot is
 * clicked.
 */
using UnityEngine;
using ALVITIA.Apex.ColdGUI;

public class LoadGame : MonoBehaviour {
    public GUIButton[] saveSlots;

	void Start () {
        this.updateSlots();
        foreach (GUIButton butt in this.saveSlots) {
            butt.ButtonDelegate += slotClick;
        }
	}

    public void updateSlots() {
        // Button index i stands for save slot i + 1.
        for (int i = 0; i < this.saveSlots.Length; i++) {
            if (!SaveManager.Instance.checkIfSlotIsUsed(i + 1)) {
                this.saveSlots[i].CustomStyleName = "Element 0";
                this.saveSlots[i].Label = "Empty";
            } else {
                if(SaveManager.Instance.getSlotDesc(i+1) != "Empty"){
                    this.saveSlots[i].Label = SaveManager.Instance.getSlotDesc(i + 1);
                    this.saveSlots[i].CustomStyleName = string.Empty;
                } else {
                    // A slot marked used but described as "Empty" is marked unused, so both the
                    // display and SaveManager treat it as free.
                    SaveManager.Instance.setSaveSlot(i + 1, false);
                    this.saveSlots[i].CustomStyleName = "Element 0";
                    this.saveSlots[i].Label = "Empty";
                }
            }
        }
    }

    public void slotClick(IGUIComponent sender) {
        this.playSound();
        // The slot number is read from the button's GameObject name, from the ninth character on;
        // int.Parse throws if those characters are not an integer.
        int num = int.Parse((sender as GUIButton).name.Substring(8));
        // Loads only if the label is not "Empty" and SaveManager still reports the slot as used.
        if ((sender as GUIButton).Label != "Empty") {
            if (SaveManager.Instance.checkIfSlotIsUsed(num)) {
                SaveManager.Instance.load(num);
            }
        }
    }

    private void playSound() {
        this.gameObject.audio.volume = SaveManager.Instance.EffectVolume;
        this.gameObject.audio.Play();
    }
}
