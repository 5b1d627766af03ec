/*
 * Holds per-mission state shared between scripts through a lazily created singleton. It is a plain
 * class, not a component, so its values stay across level loads until something changes them.
 */
using UnityEngine;

/// <summary>
/// Here comes store all information for currnet mission
/// use singleton
/// </summary>

public class DataMissions
{
	private static DataMissions instance;

	public GameObject activCharacter;
	public GameObject hitMeshGO;

	/// <summary>
	/// Copied back into PlayerStats points when DeathPlatform reloads the level after a fall.
	/// </summary>
	public int startPoints;

	//Mission 0
	public bool isBracerActiv;
	public float delayM0 = 14f;
	public string softName;
	public string language;
	public string XMLPath;
	public bool isFaillingM0;
	public bool introM0;
	public bool introM1;

	//Mission 1
	
	public GameObject toothHit;
	public string activCharTag;
	public GameObject wheelHit;
	public bool failM1;
	public bool isFirstCutScene;
	public bool isSecondCutScene;
	public bool isInTeleportOne;
	public bool isInTeleportTwo;


	//Mission 2
	public float rocketCurrentAngle = -90f;
	public bool isInTriggerPlate;
	public GameObject triggerPlate;
	public bool introM2;
    public float pushPower = 2f;
	public bool playOneTime;
	public bool outroTriggerM2;
    public GameObject[] lastTriggersPlatforms = new GameObject[4];
	/// <summary>
	/// Set by TP_Trigger to the parent of the last platform the character stood on; DeathPlatform
	/// respawns at the matching char_plate_ object.
	/// </summary>
	public GameObject lastTouchPlate;
	
	//Mission 3
	public bool introM3;
	public int cTrigger;
	public bool introM4;
	
	//mission5
	public bool isInBossRay;
	public bool explosion;
	public int countEmptyBateries;
	public bool introM5;
	public bool isDoneM5;
	public bool isFaillingM5;
	public bool isMiddleCutSceneDoneM5;
	public int cutSceneTriggerCount;
	public GameObject batery;
	public bool isStealingEnergy;

    private DataMissions() { }

    public static DataMissions Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DataMissions();
            }
            return instance;
        }
    }

	/// <summary>
	/// Clears only the mission 1 fields, including introM1 from the mission 0 group; DeathPlatform
	/// calls it before reloading scene_1.
	/// </summary>
	public void ResetM1()
	{
		introM1 = false;
		toothHit = null;
		wheelHit = null;
		failM1 = false;
		isFirstCutScene = false;
		isSecondCutScene = false;
		activCharTag = null;
		isInTeleportOne = false;
		isInTeleportTwo = false;
	}
}
