/*
 * Shows the save slots on buttons and saves into a clicked slot, asking through MsgBox before
 * overwriting a used one; the chosen slot waits in selectedSlot until a Yes answer reaches
 * msgboxPress.
 */
using UnityEngine;
using ALVITIA.Apex.ColdGUI;
public class SaveGame : MonoBehaviour {
	
	public GUIButton[] saveSlots;
	private int selectedSlot;
	// Use this for initialization
	void Start () {
		updateSlots();
		foreach(GUIButton btn in saveSlots)
		{
			btn.ButtonDelegate += slotClick;
		}
	}
	
	private void slotClick(IGUIComponent sender)
	{
		// The slot number is the button object's name from its ninth character on: a name of eight
		// letters followed by "3" gives slot 3.
		int slot = int.Parse((sender as GUIButton).name.Substring(8));
		bool isUsed = SaveManager.Instance.checkIfSlotIsUsed(slot);
		if(!isUsed)
		{
			Debug.Log("Slot was empty");
			SaveManager.Instance.save(slot, true);
			updateSlots();
		}else
		{//asking for confirmation
			Debug.Log("Showing confirmation msg box");
			selectedSlot = slot;
			MsgBox.instance.resetEvents(); // free any previous msgboxes
			MsgBox.instance.MsgboxListeners += msgboxPress;
			MsgBox.instance.showMsgBox(MsgBox.MsgboxButtons.YES_NO, "Are you sure you want to overwrite the current save?");
			
			
		}
	}
	
	private void msgboxPress(int result)
	{
		// Only Yes (1) saves; No leaves the slot as it is.
		if(result == 1)
		{
			//primeste confirmarea ca poti suprascrie slotul
			SaveManager.Instance.save(selectedSlot, true);
			updateSlots();
		}
	}
	
	public void updateSlots()
	{
		for(int i=0;i<saveSlots.Length;i++)
		{
			// Button i shows slot i+1, so slots are numbered from 1.
			if(!SaveManager.Instance.checkIfSlotIsUsed(i+1))
			{
				saveSlots[i].Label = "Empty";
			}else
		    {
				//check if description is not empty
				if(SaveManager.Instance.getSlotDesc(i+1) != "Empty")
				{
					saveSlots[i].Label = SaveManager.Instance.getSlotDesc(i+1);
				}else
				{//verificare de securiate
					// A used slot whose description is "Empty" is marked unused and shown as
					// empty.
					SaveManager.Instance.setSaveSlot(i+1,false);
					saveSlots[i].Label = "Empty";
				}
			}
		}
	}
}
