/*
 * Holds the game's sound-effect clips as public fields, so they can be set in the Inspector, and
 * plays them on objects. Awake stores the component in a static field that the Instance property
 * returns. Other scripts reach the clips and PlaySound through it, and a read before any Awake has
 * run logs a warning and returns null. PlaySound plays a clip through the target's own AudioSource
 * at the saved effect volume.
 */
using UnityEngine;

public class EffectsSoundsStorage : MonoBehaviour {
	
	/// <summary>
	/// Each Awake overwrites it, so with several of these in a scene the last one awakened is used.
	/// </summary>
	private static EffectsSoundsStorage instance;

	#region Effects
	//Boy
	public AudioClip eff_BoyJump;
	public AudioClip eff_BoyOuch;
	public AudioClip eff_BoyAhhh;
		
	//Girl
	public AudioClip eff_GirlJump;
	public AudioClip eff_GirlOuch;
	public AudioClip eff_GirlAhhh;
		
	//MainMenu
	public AudioClip eff_StartMission;
	public AudioClip eff_SwitchChar;
		
	//Mission3 Firstar
	public AudioClip eff_MeteorHit;
	public AudioClip eff_RocketDirection;
	public AudioClip eff_RocketAlarm;
	public AudioClip eff_RocketPanic;
	public AudioClip eff_RocketOutro;
	public AudioClip eff_WalkGrass;
	public AudioClip eff_DoorSwish;
		
	//Pupils
	public AudioClip eff_M1Wrong;
	public AudioClip eff_M1Correct;
		
	//Transporters
	public AudioClip eff_PlatformEngine;
	public AudioClip eff_Teleport;
	public AudioClip eff_FallPlatform;
	public AudioClip eff_Teleporter;
	public AudioClip eff_PushBox;
	public AudioClip eff_PlatformMove;
	public AudioClip eff_BoxTeleport;
		
	//Buttons
	public AudioClip eff_BtnClick;
		
	//Lasers
	public AudioClip eff_Laser;
	public AudioClip eff_Invisible;
		
	//Propellers
	public AudioClip eff_ShootLaser;
	public AudioClip eff_Rotor;
	public AudioClip eff_RotorFadeIn;
	public AudioClip eff_RotorFadeOut;
	public AudioClip eff_ForceFieldPushBack;
		
	//Rusty
	public AudioClip eff_StoneMoveDown;
	public AudioClip eff_StoneMoveUp;
	public AudioClip eff_RustyIdle;
	public AudioClip eff_RustyMove;
		
	//Robots
	public AudioClip eff_RobotDoorOpen;
	public AudioClip eff_RobotAlarm;
	public AudioClip eff_RobotShoot;
	public AudioClip eff_RobotElevator;
		
	//Scanner
	public AudioClip eff_CameraZoom;
	public AudioClip eff_LaserShot;
	public AudioClip eff_Scanner;
		
	//Pilars
	public AudioClip eff_ExplosionStone;
	public AudioClip eff_CollapsPillers;
		
	//Battery
	public AudioClip eff_DrainingBattery;
	public AudioClip eff_BossIdle;
	public AudioClip eff_BossAttack;
	public AudioClip eff_BossShoot;
	public AudioClip eff_BossBombExplosion;
	public AudioClip eff_BossShutDown;
		
	//Power Down
	public AudioClip eff_PowerDownEnergy;
	public AudioClip eff_PowerDownMAchine;

	public AudioClip eff_ScanerLaserGlitch;
	public AudioClip eff_Stairs;
		
	//TimeMachine
	public AudioClip eff_TimeMachineEngine;
	public AudioClip eff_TimeMachineBrokenEngine;
		
	//RedButton
	public AudioClip eff_RedButton;
	public AudioClip eff_ButtonWrong;
		
	//SoundSteps
	public AudioClip eff_GrassRun;
	public AudioClip eff_GrassStrafeWalk;
	public AudioClip eff_GrassWalk;
	public AudioClip eff_StoneRun;
	public AudioClip eff_StoneStrafeWalk;
	public AudioClip eff_StoneWalk;
	public AudioClip eff_MetalRun;
	public AudioClip eff_MetalStrafeWalk;
	public AudioClip eff_MetalWalk;
	public AudioClip eff_SandRun;
	public AudioClip eff_SandStrafeWalk;
	public AudioClip eff_SandWalk;
	public AudioClip eff_WoodRun;
	public AudioClip eff_WoodStrafeWalk;
	public AudioClip eff_WoodWalk;
	#endregion
	
	void Awake(){ 
		instance = this; 
	} 
	 
	public static EffectsSoundsStorage Instance{ 
	    get{ 
	       // Null here means no EffectsSoundsStorage has run Awake yet, as when this is read from
	       // another script's Awake that ran first.
	       if (instance == null) {
	           Debug.LogWarning("Awake was not called yet!!!"); 
	       }
	       return instance; 
	    }
	}
	
	/// <summary>
	/// Play sound from storage.
	/// </summary>
	/// <param name="go">
	/// A <see cref="GameObject"/>
	/// </param>
	/// <param name="eff">
	/// A <see cref="AudioClip"/>
	/// </param>
	public void PlaySound(GameObject go, AudioClip eff){
		// go.audio is the object's AudioSource, or null if it has none; one is added here so the
		// lines below have a source to use.
		if (go.audio == null){
			go.AddComponent<AudioSource>();
		}
		go.audio.clip = eff;
		// Read from SaveManager on each call, so a clip takes the setting that is current when it
		// is played.
		go.audio.volume = SaveManager.Instance.EffectVolume;
		// Play is called only when the source is idle, so a call on a source that is already
		// playing does not call Play again.
		if (!go.audio.isPlaying){
			go.audio.Play();
		}
	}
}
