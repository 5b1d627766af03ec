/*
 * Manages the settings file and the save slots. Instance creates the manager, which loads or
 * creates the settings SaveFile and copies volume and quality into fields; every getConfig call
 * repeats that copy and raises SettingsChangeDelegates. save writes a slotN file from PlayerStats
 * and then marks slotN and lastSave in the settings. load reads such a file back into a fresh
 * PlayerStats and loads its mission level.
 */
using UnityEngine;
using System;

public class SaveManager
{
	#region Delegates

	public delegate void SettingsChange();
	public event SettingsChange SettingsChangeDelegates;

	#endregion

	#region Enums

	public enum QualityL{High, Low, Medium};

	#endregion

	#region Private Variables

	private static SaveManager instance;
	private SaveFile config;
	private Resolutions rezManager;


	//VOLUME IS IN 0-100 interval!
	private float voiceVolume = 1;
	private float backgroundVolume = 1;
	private float effectVolume = 1;
	private QualityL qualityLevel;

	#endregion

	#region Private Functions

	/// <summary>
	/// instance is set first, so Instance returns this object even while getConfig is still
	/// running.
	/// </summary>
	private SaveManager() 
	{
		instance = this;
		getConfig();
	}

	private void updateManager()
	{
		BackgroundVolume = config.getValueAsFloat("volumeBG");
		EffectVolume =     config.getValueAsFloat("volumeFX");
		VoiceVolume =      config.getValueAsFloat("volumeV");
		
		string q =         config.getValueAsText("quality");
		// Any other text leaves the quality unchanged.
		switch(q)
		{
			case "high":
				quality = QualityL.High;
				break;
			case "medium":
				quality = QualityL.Medium;
				break;
			case "low":
				quality = QualityL.Low;
				break;
		}
	
		dispatchChange();
	}
	
	#endregion

	#region Getters & Setters

	public static SaveManager Instance
	{
		get
		{
			if (instance == null)
			{
				new SaveManager();
			}
			return instance;
		}
	}

	public float VoiceVolume 
	{
		get
		{
			return voiceVolume/100;
		}
		set
		{
			voiceVolume = value;
		}
	}

	public float BackgroundVolume 
	{
		get
		{
			return backgroundVolume/100;
		}
		set
		{
			backgroundVolume = value;
		}
	}

	public float EffectVolume 
	{
		get
		{
			return effectVolume/100;
		}
		set
		{
			effectVolume = value;
		}
	}

	public QualityL quality
	{
		get{
			return qualityLevel;
		}
		set{
			qualityLevel = value;
		}
	}
	#endregion

	#region Public Functions

	public void dispatchChange()
	{
		try
		{
			// Any exception is swallowed, including the one raised when no handler is subscribed
			// and the event is null; a handler that throws also stops the handlers after it.
			SettingsChangeDelegates();
		}
		catch{}
	}

	public void resetEvents()
	{
		// The fresh manager has no subscribers, so handlers attached to the old one no longer hear
		// changes raised through Instance.
		new SaveManager();
		
		instance.BackgroundVolume = this.BackgroundVolume;
		instance.EffectVolume = this.EffectVolume;
		instance.VoiceVolume = this.VoiceVolume;
		instance.quality = this.quality;
		
		instance.getConfig();
	}

	/// <summary>
	/// Loads the settings only once; later calls reuse the object but still refresh the fields and
	/// notify subscribers.
	/// </summary>
	public SaveFile getConfig()
	{
		if(config == null)
		{
			try{
				// The catch creates a file with full volumes, high quality, the default
				// resolution, ten unused slots and an empty lastSave, then writes it.
				config = new SaveFile("settings", false);
			}catch{
				//SaveFile does not exist, generating new!
				config = new SaveFile("settings", true);

				config.addFlag("resolutionWidth", Resolutions.instance.getDefaultResolution().width);
				config.addFlag("resolutionHeigth", Resolutions.instance.getDefaultResolution().height);
				config.addFlag("volumeBG", 100f);
				config.addFlag("volumeFX", 100f);
				config.addFlag("volumeV", 100f);
				config.addFlag("quality", "high");
				config.addFlag("confirmed",false);
				
				config.addFlag("slot1", false);
				config.addFlag("slot2", false);
				config.addFlag("slot3", false);
				config.addFlag("slot4", false);
				config.addFlag("slot5", false);
				config.addFlag("slot6", false);
				config.addFlag("slot7", false);
				config.addFlag("slot8", false);
				config.addFlag("slot9", false);
				config.addFlag("slot10", false);
				config.addFlag("lastSave", "");



				config.write();
			}
		}




		//Update manager variables
		updateManager();

		return config;
	}

	public int getLastSave()
	{
		this.getConfig();
		// An empty lastSave means nothing has been saved yet, reported as -1.
		if(this.config.getValueAsText("lastSave") == "")
			return -1;

		return int.Parse(this.config.getValueAsText("lastSave"));
	}

	public bool checkIfSlotIsUsed(int slot)
	{
		this.getConfig();

		// The flag is true once a slot has been written.
		return this.config.getValueAsBoolean("slot" + slot.ToString());
	}

	public void enforceResolution()
	{
		this.rezManager = Resolutions.instance;
		
		// Checks the stored size as a WxH string, for example 1280x720; an unrecognized size is
		// replaced by the default and written back.
		if(!rezManager.verifyCurrentRes(((int)config.getValueAsFloat("resolutionWidth")).ToString() + "x" + ((int)config.getValueAsFloat("resolutionHeigth")).ToString()))
		{
			config.setFlag("resolutionWidth", rezManager.getDefaultResolution().width);
			config.setFlag("resolutionHeigth", rezManager.getDefaultResolution().height);
			config.write();
		}
		
		Resolution r = new Resolution();
		r.height = 768;
		r.width = 1024;
		
		rezManager.setResolution((int)config.getValueAsFloat("resolutionWidth"), (int)config.getValueAsFloat("resolutionHeigth"),config.getValueAsBoolean("confirmed"),r);
	}

	public bool save(int slot, bool overwrite)
	{
		// A used slot is kept unless overwrite is true, and false is returned.
		if(checkIfSlotIsUsed(slot))
			if(!overwrite)
				return false;

		SaveFile saveSlot = new SaveFile("slot" + slot.ToString(),true);

		saveSlot.addFlag("mission", PlayerStats.getInstance().cMission);
		saveSlot.addFlag("name", PlayerStats.getInstance().name);
		saveSlot.addFlag("nick", PlayerStats.getInstance().nick);
		saveSlot.addFlag("id", PlayerStats.getInstance().id);

		// Points are saved as 0 while mission_0 is loaded.
		if (Application.loadedLevelName != "mission_0")
			saveSlot.addFlag("points", PlayerStats.getInstance().points);
		else
			saveSlot.addFlag("points", (float)0);
		saveSlot.addFlag("texturesBoy", PlayerStats.getInstance().texturePackBoy);
		saveSlot.addFlag("texturesGirl", PlayerStats.getInstance().texturePackGirl);
		saveSlot.addFlag("saveDate", DateTime.Now.ToString("dd/MM/yyyy HH:mm"));

		saveSlot.write();
		
		// The slot file is written before the settings mark the slot as used, and lastSave is set
		// to this slot so getLastSave returns it.
		this.getConfig();
		config.setFlag("slot" + slot.ToString(), true);
		config.setFlag("lastSave", slot.ToString());
		config.write();

		return true;
	}

	public void load(int slot)
	{
		SaveFile saveSlot = new SaveFile("slot" + slot.ToString(),false);

		//Here we take all player data

		PlayerStats.reset();
		PlayerStats.getInstance().cMission = saveSlot.getValueAsText("mission");
		PlayerStats.getInstance().name = saveSlot.getValueAsText("name");
		PlayerStats.getInstance().nick = saveSlot.getValueAsText("nick");
		PlayerStats.getInstance().id = saveSlot.getValueAsText("id");
		PlayerStats.getInstance().points = (int)saveSlot.getValueAsFloat("points");
		PlayerStats.getInstance().texturePackBoy = (int)saveSlot.getValueAsFloat("texturesBoy");
		PlayerStats.getInstance().texturePackGirl = (int)saveSlot.getValueAsFloat("texturesGirl");
		Application.LoadLevel(PlayerStats.getInstance().cMission);
		Time.timeScale = 1f;
	}

	public string getSlotDesc(int slot)
	{
		SaveFile saveSlot;
		
		try{
			saveSlot = new SaveFile("slot" + slot.ToString(),false);
		}catch{
			//Slot is free
			return "Empty";
		}
		
		// Takes character 8 of the mission name: mission_2 gives Mission 2, followed by the save
		// date.
		return  "Mission " + saveSlot.getValueAsText("mission").ToCharArray()[8] + " - " + saveSlot.getValueAsText("saveDate");
	}

	public void setSaveSlot(int slot, bool val)
	{
		this.getConfig();
		// Changes the flag in memory only; it reaches the disk with the next config.write call.
		this.config.setFlag("slot"+slot.ToString(), val);
	}

	public void setQuality(QualityL level)
	{
		this.getConfig();
		
		string o = "";
		
		switch(level)
		{
			case QualityL.High:
				o = "high";
				break;
			case QualityL.Medium:
				o = "medium";
				break;
			case QualityL.Low:
				o = "low";
				break;
		}
		
		config.setFlag("quality", o);
		config.write();
		
		quality = level;
		
		// The text form is written to the file first, then the field is updated and subscribers
		// are notified.
		dispatchChange();
	}

	#endregion
}
