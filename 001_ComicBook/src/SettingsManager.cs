/*
 * Runs the settings window: three volume sliders, three quality check boxes that act as a single
 * choice, and the resolution values, all kept in the config SaveFile from SaveManager. updateGUI
 * loads the sliders, boxes and highlighted resolution from the config. saveSettings writes them
 * back, updates SaveManager, saves the file and closes the window. initResolution checks the
 * stored resolution against the Resolutions list and applies it, and setResolution is the callback
 * Resolutions uses to save a confirmed size.
 */
using UnityEngine;
using System.Collections.Generic;
using ALVITIA.Apex.ColdGUI;
public class SettingsManager : MonoBehaviour {
	public GUISlider volumeBarBG;
	public GUISlider volumeBarFX;
	public GUISlider volumeBarV;
	public GUIButton okBtn;
	public GUIButton backBtn;
	private SaveFile config;
		
	public GUICheckBox[] qBoxes;
	public Resolutions rezManager;
	
	
	private static Dictionary<string,int> cd;
	
	void Start () {
		config = SaveManager.Instance.getConfig();
		okBtn.ButtonDelegate += saveSettings;
		backBtn.ButtonDelegate += closeSettings;
		for(int i = 0;i<qBoxes.Length;i++)
		{
			qBoxes[i].ToggleDelegate += boxTogle;
		}
	}
	
	private void boxTogle(IGUIComponent sender,bool val)
	{
		playSound();
		// Makes the boxes act as one choice: all are cleared and only the toggled one is selected
		// again.
		for(int i = 0; i< qBoxes.Length;i++)
		{
			qBoxes[i].Selected = false;
		}
		(sender as GUICheckBox).Selected = true;
	}
	
	private void closeSettings(IGUIComponent sender)
	{	
		closeMe();
	}
	
	private void saveSettings(IGUIComponent sender)
	{
		
		int selectedBtn = -1;
		config.setFlag("volumeBG",volumeBarBG.Value);
		config.setFlag("volumeFX",volumeBarFX.Value);
		config.setFlag("volumeV",volumeBarV.Value);
		
		// The config keeps the sliders' 0-100 values, while SaveManager gets a fraction: 75
		// becomes 0.75.
		SaveManager.Instance.BackgroundVolume = volumeBarBG.Value/100;
		SaveManager.Instance.EffectVolume = volumeBarFX.Value/100;
		SaveManager.Instance.VoiceVolume = volumeBarV.Value/100;
		
		
		for(int i=0;i < qBoxes.Length;i++)
		{
			if(qBoxes[i].Selected)
			{
				selectedBtn = i;
				break;
			}
		}
	
		// Box 0 is high, 1 medium and 2 low; with none selected, selectedBtn stays -1 and the
		// quality is left unchanged.
		if(selectedBtn == 2)
		{
			config.setFlag("quality","low");
			SaveManager.Instance.quality = SaveManager.QualityL.Low;
		}
		
		if(selectedBtn == 1)
		{
			config.setFlag("quality","medium");
			SaveManager.Instance.quality = SaveManager.QualityL.Medium;
		}
		
		if(selectedBtn == 0)
		{
			config.setFlag("quality","high");
			SaveManager.Instance.quality = SaveManager.QualityL.High;
		}
		
		SaveManager.Instance.getConfig().write();
		SaveManager.Instance.dispatchChange();
		updateGUI();
		//and exit
		closeMe();
		playSound();
	}
	
	private void closeMe()
	{
		// Level 0 uses the main menu object and any other level the in-game menu root; both
		// receive "hideSettings".
		if(Application.loadedLevel == 0)
			GameObject.Find("MainMenu").SendMessage("hideSettings");
		else 
			GameObject.Find("InGameMenuRoot").SendMessage("hideSettings");
	}
	
	
	
	public void initSettingsWindow()
	{
		updateGUI();		
	}
	
	public void setResolution(uint screenWidth, uint screenHeigth)
	{
		config.setFlag("resolutionWidth",(float)screenWidth);
		config.setFlag("resolutionHeigth",(float)screenHeigth);
		// Marks the size as confirmed, so initResolution applies it next time without the
		// confirmation box.
		config.setFlag("confirmed", true);
		config.write();
		
	}
	
	private void updateGUI()
	{
		//check if the rendering resolution is valid
		rezManager.setCurrentRez(((int)config.getValueAsFloat("resolutionWidth")) + "x" + ((int)config.getValueAsFloat("resolutionHeigth")));
		volumeBarBG.Value = config.getValueAsFloat("volumeBG");
		volumeBarFX.Value =config.getValueAsFloat("volumeFX");
		volumeBarV.Value = config.getValueAsFloat("volumeV");
		string selectedQ = config.getValueAsText("quality");
		// Needs at least three boxes; an unrecognised quality text leaves all of them cleared.
		qBoxes[0].Selected = false;
		qBoxes[1].Selected = false;
		qBoxes[2].Selected = false;
		switch(selectedQ)
		{
		case "high":
			qBoxes[0].Selected = true; break;
		case "medium":
			qBoxes[1].Selected = true;break;
		case "low":
			qBoxes[2].Selected = true;break;
		}
	}
	
	public void initResolution()
	{
		if(config == null) //due to an uninitialized issue with the singleton
		{
			config = SaveManager.Instance.getConfig();
		}
		// A stored size that is not in the Resolutions list is replaced by the default resolution
		// and saved.
		if(!rezManager.verifyCurrentRes(((int)config.getValueAsFloat("resolutionWidth")) + "x" + ((int)config.getValueAsFloat("resolutionHeigth"))))
		{
			config.setFlag("resolutionWidth",(float)rezManager.getDefaultResolution().width);
			config.setFlag("resolutionHeigth",(float)rezManager.getDefaultResolution().height);
			config.write();
		}
		
		
		Resolution fbRez = new Resolution();
		fbRez.width = 1024; fbRez.height = 768;
		
		// An unconfirmed stored size opens the confirmation box, with 1024x768 as the size to
		// return to on No or expiry.
		rezManager.setResolution((int)config.getValueAsFloat("resolutionWidth"),(int)config.getValueAsFloat("resolutionHeigth"),config.getValueAsBoolean("confirmed"),fbRez);
	}
	
	private void playSound()
	{
		// Needs an AudioSource on this object, which plays at the effects volume.
		gameObject.audio.volume = SaveManager.Instance.EffectVolume;
		gameObject.audio.Play();
		
	}
		
	
}
