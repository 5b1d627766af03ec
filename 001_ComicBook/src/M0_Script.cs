/*
 * Runs mission 0. Start places the rocket, then either plays a scripted intro or enables the
 * steering and meteor scripts at once. LateUpdate starts the outro after 180 seconds, which stops
 * both scripts, drops the rocket and loads mission_1. It starts the fail sequence when the
 * rocket's hit counter raises the fail flag, and that sequence reloads mission_0. isCall makes
 * whichever sequence starts first the only one, and OnGUI draws a full-screen red overlay while
 * isRedScreen is set.
 */
using UnityEngine;
using System.Collections;

public class M0_Script : MonoBehaviour 
{
	private float startTime;
	private bool isCall = false;
	
	private bool isRedScreen = false;
	public Texture2D redPixel;
	
	private ParticleRenderer[] particleSystems;
	
	GameObject Rocket;
	private GameObject voiceGO;

	void Start () 
	{
		voiceGO = GameObject.Find("SOUNDS/Voices");

		Rocket = GameObject.Find("rocketHolder");

		Utils.Fade(Utils.States.Out);

		InitPos();
		// introM0 is set inside Intro, so a start with that flag still set goes straight to
		// InitMission.
		if(!DataMissions.Instance.introM0) 
		{
			StartCoroutine( Intro() );
		}
		else
		{
			InitMission();
		}
		
		startTime = Time.time;
		// 200 points are added on every Start, including reloads after a fail.
		PlayerStats.getInstance().points+=200;
		
		HelpTask();
	}

	void HelpTask()
	{
		// The task index is the level name after its first eight characters, so "mission_0" gives
		// 0. The file path joins XMLPath, language, "-", softName and ".xml".
		GameObject.Find("InGameMenuRoot/HelpGrp/label").GetComponent<ALVITIA.Apex.ColdGUI.GUILabel>().Text = "          " + HandlingXML.ReadFromXML(DataMissions.Instance.XMLPath + DataMissions.Instance.language + "-" + DataMissions.Instance.softName + ".xml", "/language/task_missions/task", System.Convert.ToInt32(Application.loadedLevelName.Substring(8)) ) ;
	}
	
	void InitMission()
	{
		GameObject.Find("ScriptHolder").GetComponent<M0_RocketControler>().enabled = true;
		GameObject.Find("ScriptHolder").GetComponent<M0_MeteorGen>().enabled = true;
	}
	
	/// <summary>
	/// Uses the same circle placement as M0_RocketControler, so the rocket starts where steering
	/// will take it over.
	/// </summary>
	void InitPos ()
	{
		float cAngle = DataMissions.Instance.rocketCurrentAngle;
		Vector3 screenCenterWorld = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2,Screen.height/2,2.2213f));
		Vector3 screenLeftMiddle = Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height/2,2.2213f));
		float magang = (cAngle * Mathf.PI) / 180;
        float raza = screenCenterWorld.x - screenLeftMiddle.x;
        float yp = screenCenterWorld.y + (raza * Mathf.Sin(magang));
        float xp = screenCenterWorld.x + (raza * Mathf.Cos(magang));
        Rocket = GameObject.Find("rocketHolder");
		Rocket.transform.position = new Vector3(xp, yp, Rocket.transform.position.z);
	}
	
	IEnumerator Intro()
	{
		// The menu stays disabled until the intro finishes.
		InGameMenu.menuEnabled = false;
		DataMissions.Instance.introM0 = true;
		Camera.main.transform.position = new Vector3(0f, 3f, -5f);
		Camera.main.transform.eulerAngles = new Vector3(15f, 0f, 0f);
		// Both 13-second tweens run in parallel with the voice lines below.
		iTween.MoveTo(Camera.main.gameObject, iTween.Hash("position", Vector3.zero, "time", 13, "easetype", "linear"));
		iTween.RotateTo(Camera.main.gameObject, iTween.Hash("rotation", Vector3.zero, "time", 13, "easetype", "linear")); //Init Animation
		yield return new WaitForSeconds(2);


		M0_VoiceStorage.Instance.PlaySound(voiceGO, M0_VoiceStorage.Instance.v_m0_G0 );
		// Each wait uses the current clip's length because PlaySound returns at once; waits with +
		// 0.5 leave a half-second gap.
		yield return new WaitForSeconds( voiceGO.audio.clip.length + 0.5f);

		M0_VoiceStorage.Instance.PlaySound(voiceGO, M0_VoiceStorage.Instance.v_m0_B0 );
		yield return new WaitForSeconds( voiceGO.audio.clip.length + 0.5f);


		M0_VoiceStorage.Instance.PlaySound(voiceGO, M0_VoiceStorage.Instance.v_m0_G1 );
		yield return new WaitForSeconds( voiceGO.audio.clip.length );

		M0_VoiceStorage.Instance.PlaySound(voiceGO, M0_VoiceStorage.Instance.v_m0_B1 );
		yield return new WaitForSeconds( voiceGO.audio.clip.length );




		// Scripted hit: the scene's meteor is moved to (0, -2, 0) over one second, alongside the
		// hit sound and a camera shake.
		iTween.MoveTo(GameObject.Find("meteor_"), iTween.Hash("position", new Vector3(0f, -2f, 0f), "time", 1f)); //Animation of meteor
		EffectsSoundsStorage.Instance.PlaySound( Rocket , EffectsSoundsStorage.Instance.eff_MeteorHit ); //Put sound of meteor hit
		iTween.ShakeRotation(Camera.main.gameObject, new Vector3(0f, 0f, 1f), 1f);
		yield return new WaitForSeconds(1f);





		M0_VoiceStorage.Instance.PlaySound(voiceGO, M0_VoiceStorage.Instance.v_m0_G2 );
		yield return new WaitForSeconds( voiceGO.audio.clip.length );

		M0_VoiceStorage.Instance.PlaySound(voiceGO, M0_VoiceStorage.Instance.v_m0_B2 );
		yield return new WaitForSeconds( voiceGO.audio.clip.length );


		M0_VoiceStorage.Instance.PlaySound(voiceGO, M0_VoiceStorage.Instance.v_m0_G3 );
		yield return new WaitForSeconds( voiceGO.audio.clip.length );


		EffectsSoundsStorage.Instance.PlaySound( GameObject.Find("rocketHolder") , EffectsSoundsStorage.Instance.eff_StartMission );//boosting for start

		// Control starts only after the last voice line, and the tip appears at the same moment.
		GameObject.Find("ScriptHolder").GetComponent<M0_RocketControler>().enabled = true;
		GameObject.Find("ScriptHolder").GetComponent<M0_MeteorGen>().enabled = true;
		
		GameObject.Find("ScriptHolder").GetComponent<M0_RocketControler>().showTip();

		InGameMenu.menuEnabled = true;
	}
	
	IEnumerator Outro()
	{
		InGameMenu.menuEnabled = false;
		// Set before the first yield so the next LateUpdate does not start a second outro.
		isCall = true;
		GameObject.Find("ScriptHolder").GetComponent<M0_MeteorGen>().enabled = false;
		GameObject.Find("ScriptHolder").GetComponent<M0_RocketControler>().enabled = false;


		yield return new WaitForSeconds(1f);


		StartCoroutine(SetRedScreen());
		M0_VoiceStorage.Instance.PlaySound(voiceGO, M0_VoiceStorage.Instance.v_m0_B3 );
		yield return new WaitForSeconds( voiceGO.audio.clip.length + 0.5f);

		StartCoroutine(SetRedScreen());
		M0_VoiceStorage.Instance.PlaySound(voiceGO, M0_VoiceStorage.Instance.v_m0_G7 );
		yield return new WaitForSeconds( voiceGO.audio.clip.length + 0.5f);

		StartCoroutine(SetRedScreen());
		M0_VoiceStorage.Instance.PlaySound(voiceGO, M0_VoiceStorage.Instance.v_m0_B4 );
		yield return new WaitForSeconds( voiceGO.audio.clip.length + 0.5f);


		StartCoroutine(SetRedScreen());
		// Turning off kinematic and enabling gravity lets physics take the rocket down.
		GameObject.Find("rocketHolder").rigidbody.isKinematic = false;
		GameObject.Find("rocketHolder").rigidbody.useGravity = true;

		EffectsSoundsStorage.Instance.PlaySound( GameObject.Find("rocketHolder") , EffectsSoundsStorage.Instance.eff_RocketOutro );
		yield return new WaitForSeconds(1f);
		
		StartCoroutine(SetRedScreen(true));
		M0_VoiceStorage.Instance.PlaySound(voiceGO, M0_VoiceStorage.Instance.v_m0_G8 );
		yield return new WaitForSeconds( voiceGO.audio.clip.length + 0.5f);
		
		FadeScreen.Instance.FadeIn("", "black");
		FadeSound.Instance.FadeOut();
		yield return new WaitForSeconds(4f);
		InGameMenu.menuEnabled = true;
				Application.LoadLevel("mission_1");
	}
	
	IEnumerator Fail()
	{
		InGameMenu.menuEnabled = false;
		// Clearing the flag first keeps LateUpdate from starting this coroutine again on the next
		// frame.
		DataMissions.Instance.isFaillingM0 = false;
		// A hit after the outro has started changes nothing, and isCall keeps the outro from
		// starting while the mission is failing.
		if(isCall)
			yield break;
		isCall = true;
		GameObject.Find("ScriptHolder").GetComponent<M0_MeteorGen>().enabled = false;
		GameObject.Find("ScriptHolder").GetComponent<M0_RocketControler>().enabled = false;

		StartCoroutine(SetRedScreen());
		
		EffectsSoundsStorage.Instance.PlaySound( GameObject.Find("rocketHolder") , EffectsSoundsStorage.Instance.eff_RocketOutro );
		yield return new WaitForSeconds(2f);
		
		GameObject.Find("rocketHolder").rigidbody.isKinematic = false;
		GameObject.Find("rocketHolder").rigidbody.useGravity = true;
		yield return new WaitForSeconds(1.5f);
		
		FadeScreen.Instance.FadeIn("", "black");
		FadeSound.Instance.FadeOut();
		yield return new WaitForSeconds(3f);
		InGameMenu.menuEnabled = true;
		
		// Reloading mission_0 restarts the mission through Start.
		Application.LoadLevel("mission_0");
	}
	
	public void MoveGOToTarget(GameObject go, GameObject point, float sec)
	{
		// The object is first turned to face the target, then its position and rotation tween
		// linearly to the target's over sec seconds.
		go.transform.LookAt(point.transform);
		iTween.MoveTo(go, iTween.Hash("position", point.transform.position, "time", sec, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(go, iTween.Hash("rotation", point.transform.eulerAngles, "time", sec, "easetype", iTween.EaseType.linear));
	}
	
	/// <summary>
	/// Flashes the red overlay for half a second with a camera shake, the hit sound, and the alarm
	/// and panic sounds on the rocket and Fire1 objects.
	/// </summary>
	IEnumerator SetRedScreen()
	{
		isRedScreen = true;
		
		iTween.ShakeRotation(Camera.main.gameObject, new Vector3(0f, 0f, 1f), 1f);
		
		EffectsSoundsStorage.Instance.PlaySound( gameObject , EffectsSoundsStorage.Instance.eff_MeteorHit );
		
		EffectsSoundsStorage.Instance.PlaySound( GameObject.Find("rocket") , EffectsSoundsStorage.Instance.eff_RocketAlarm ); //Put sound of rocket alarm
		EffectsSoundsStorage.Instance.PlaySound( GameObject.Find("Fire1") , EffectsSoundsStorage.Instance.eff_RocketPanic ); //Put sound of rocket panic
		
		yield return new WaitForSeconds(0.5f);
		
		isRedScreen = false;
	}
	
	/// <summary>
	/// Gives the same flash with only the shake and hit sound, but isRedScreen is never cleared
	/// here, so the overlay stays on through the fade and level load.
	/// </summary>
	IEnumerator SetRedScreen(bool state)
	{
		isRedScreen = true;
		
		iTween.ShakeRotation(Camera.main.gameObject, new Vector3(0f, 0f, 1f), 1f);
		
		EffectsSoundsStorage.Instance.PlaySound( gameObject , EffectsSoundsStorage.Instance.eff_MeteorHit );

		yield return new WaitForSeconds(0.5f);
	}
		
	void LateUpdate () 
	{

		
		// Checked each frame; isCall stops the outro from starting more than once.
		if(startTime + 180f < Time.time && isCall == false)
		{
			StartCoroutine(Outro());
		}
		
		if(DataMissions.Instance.isFaillingM0)
		{
			StartCoroutine( Fail() );
		}
	}
	
	void OnGUI()
	{
		if(isRedScreen)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), redPixel);
		}
	}
}
