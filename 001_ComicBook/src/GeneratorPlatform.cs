/*
 * Runs a laser-guarded generator puzzle. On Start, the two laser arms spin forever in opposite
 * directions and the central spinner turns in 60-degree steps. Six word textures are fetched and
 * laid on the fuses in random order, and shot() checks that fuses are hit in the order the
 * textures were fetched. openDoors() starts a chain of tween callbacks: raiseRobots, then
 * startShooting, then the die coroutine that reloads the scene. shutdown() stops the spin and
 * fades out the lasers.
 */
using UnityEngine;
using System.Collections;

public class GeneratorPlatform : MonoBehaviour
{
	public GameObject[] robots;
	public GameObject[] doors;
	public GameObject[] laserArms;
	public GameObject[] fuses;
	public GameObject[] lasers;
	public GameObject mainSpinner;
	public Transform[] viewPoints;
	public Transform targetPoint;
	public ParticleEmitter[] shooters;
	/// <summary>
	/// Holds the ParticleRenderer of each shooter; shootAnim toggles them to blink the shots.
	/// </summary>
	ParticleRenderer[] shooterAnimators = new ParticleRenderer[2];
	
	/// <summary>
	/// Count of correct hits so far; it is also the index into originalOrder of the next word
	/// expected.
	/// </summary>
	int shots = 0;
	int neededShots = 6;
	public int currentSet = 0;
	
	/// <summary>
	/// Texture names in the order getSet returned them, which is the order they must be shot.
	/// </summary>
	string[] originalOrder;
	Texture2D[] textures;
	
	public bool done
	{
		get
		{
			// True once all six words are shot, since shots only grows on a correct hit.
			return shots == neededShots;
		}
	}
	
	void Start()
	{
		Hashtable hash = new Hashtable();
		hash.Add("target", laserArms[0]);
		hash.Add("direction", -360);
		rotateArms(hash);
		
		hash = new Hashtable();
		hash.Add("target", laserArms[1]);
		hash.Add("direction", 360);
		rotateArms(hash);
		
		shooterAnimators[0] = shooters[0].GetComponent<ParticleRenderer>();
		shooterAnimators[1] = shooters[1].GetComponent<ParticleRenderer>();
		
		rotateSpinner();
		
		generateWords();
	}
	
	void generateWords()
	{
		// getRandom() less one is used as a texture index, so values 1 to 6 map to indices 0 to 5.
		Randomizer rand = new Randomizer(1, 6);
		
		textures = Mission4.textGen.getSet();
		currentSet = Mission4.textGen.lastSet;
		
		originalOrder = new string[6];
		for(int i=0; i<6; i++)
		{
			originalOrder[i] = textures[i].name;
			// The fuse gets a randomly chosen texture, not textures[i], so the on-screen order
			// differs from originalOrder.
			fuses[i].renderer.material.mainTexture = textures[rand.getRandom()-1];
		}					
	}
	
	void rotateSpinner()
	{
		Hashtable p = new Hashtable();
        // The 2 s delay plus 1 s turn gives one 60-degree step about every 3 s, repeated through
        // the oncomplete callback.
        p.Add("delay", 2f);
        p.Add("y", 60f);
        p.Add("islocal", true);
        p.Add("time", 1f);
		p.Add("easetype", iTween.EaseType.easeOutQuad);
		p.Add("oncomplete", "rotateSpinner");
		p.Add("oncompletetarget", gameObject);
        iTween.RotateAdd(mainSpinner, p);
	}
	
	void rotateArms(Hashtable param)
	{
		Hashtable p = new Hashtable();
        // direction was boxed as an int, so it must be unboxed as int before conversion; a direct
        // (float) cast would throw InvalidCastException.
        p.Add("y", (float)(int) param["direction"]);
        p.Add("islocal", true);
        p.Add("time", 3f);
		p.Add("easetype", iTween.EaseType.linear);
		p.Add("oncomplete", "rotateArms");
		p.Add("oncompletetarget", gameObject);
		// Passing the same param back through oncompleteparams restarts the same arm in the same
		// direction, so each arm adds 360 degrees every 3 s with no end.
		p.Add("oncompleteparams", param);
        iTween.RotateAdd(param["target"] as GameObject, p);
	}
	
	public void shutdown()
	{
		iTween.Stop(mainSpinner);
		iTween.Stop(laserArms[0]);
		iTween.Stop(laserArms[1]);
		
		Hashtable h = new Hashtable();
		h.Add("from", 1.0f);
		h.Add("to", 0.0f);
		h.Add("time", 2.0f);
		h.Add("easetype", iTween.EaseType.linear);		
		h.Add("onupdate", "changeLaserAlpha");	
		// Tweens a value from 1 to 0 over 2 s and feeds each step to changeLaserAlpha.
		iTween.ValueTo(gameObject, h);
		
		lasers[0].collider.enabled = false;
		lasers[1].collider.enabled = false;
		lasers[2].collider.enabled = false;
		lasers[3].collider.enabled = false;
	}
	
	void changeLaserAlpha(float val)
	{
		// Takes the colour of the first laser and applies its RGB with the new alpha to all four
		// lasers.
		Color tmpCol = lasers[0].renderer.material.GetColor("_Color");
		tmpCol.a = val;
		
		for(int i = 0; i < 4; i++)
		{
			lasers[i].renderer.material.SetColor("_Color", tmpCol);
		}
	}
	
	public int shot(GameObject textHolder)
	{
		EffectsSoundsStorage.Instance.PlaySound(textHolder, EffectsSoundsStorage.Instance.eff_LaserShot);
		// A hit only counts when the fuse's texture name matches the next expected word. A match
		// hides and disables that fuse and returns 1, or 2 when the sixth word is hit. A mismatch
		// returns -1 and leaves shots unchanged.
		if(originalOrder[shots] == textHolder.renderer.material.mainTexture.name)
		{
			textHolder.collider.enabled = false;
			textHolder.renderer.enabled = false;
			
			shots++;
			if(shots == neededShots)
			{
				Debug.Log("All done, shot down 6 words");
				return 2;
			}
			else
			{
				Debug.Log("Good shoot," + (neededShots - shots).ToString() + " remaining");
				return 1;
			}
		}
		else
		{
			return -1;
		}
	}
	
	public void openDoors()
	{
		Hashtable h = new Hashtable();
        h.Add("x", 170f);
        h.Add("time", 2f);
		h.Add("easetype", iTween.EaseType.linear);
        iTween.RotateAdd(doors[0], h);
		iTween.RotateAdd(doors[3], h);

		h = new Hashtable();
		h.Add("x", -170f);
        h.Add("time", 2f);
		h.Add("easetype", iTween.EaseType.linear);
        iTween.RotateAdd(doors[1], h);
		
		// Only doors[2]'s tween is given the callback, so raiseRobots runs once when that door
		// finishes.
		h.Add("oncompletetarget", gameObject);
		h.Add("oncomplete", "raiseRobots");
		iTween.RotateAdd(doors[2], h);
		
		EffectsSoundsStorage.Instance.PlaySound(doors[0], EffectsSoundsStorage.Instance.eff_RobotDoorOpen);
		EffectsSoundsStorage.Instance.PlaySound(doors[1], EffectsSoundsStorage.Instance.eff_RobotDoorOpen);
	}
	
	void raiseRobots()
	{
		Hashtable h = new Hashtable();
        h.Add("y", 0.03475833f);
        h.Add("easetype", iTween.EaseType.linear);
        h.Add("time", 1f);
        h.Add("islocal", true);
        iTween.MoveTo(robots[0], h);
		
	    iTween.MoveTo(robots[1], h);

		h = new Hashtable();
		// Robots turn about y only, toward the main camera's position at the moment this runs,
		// starting after the 1 s rise.
		h.Add("looktarget", Camera.mainCamera.transform.position);
		h.Add("easetype", iTween.EaseType.linear);
		h.Add("time", 0.5f);
        h.Add("delay", 1.0f);
        h.Add("axis", "y"); 
		
		iTween.LookTo(robots[0], h);
		
		EffectsSoundsStorage.Instance.PlaySound(robots[0], EffectsSoundsStorage.Instance.eff_RobotElevator);
		EffectsSoundsStorage.Instance.PlaySound(robots[1], EffectsSoundsStorage.Instance.eff_RobotElevator);
		
		// Only robots[1]'s LookTo gets the callback, so startShooting runs once.
		h.Add("oncompletetarget", gameObject);
		h.Add("oncomplete", "startShooting");
		iTween.LookTo(robots[1], h);
	}
	
	void startShooting()
	{
		Debug.Log("start shooting");
		robots[0].animation.CrossFade("Shoot");
		robots[0].animation.clip.wrapMode = WrapMode.Loop;
		robots[1].animation.CrossFade("Shoot");
		robots[1].animation.clip.wrapMode = WrapMode.Loop;
		shooters[0].emit = true;
		shooters[1].emit = true;
		
		EffectsSoundsStorage.Instance.PlaySound(robots[0], EffectsSoundsStorage.Instance.eff_RobotShoot);
		EffectsSoundsStorage.Instance.PlaySound(robots[1], EffectsSoundsStorage.Instance.eff_RobotShoot);
		
		// A zero-distance MoveBy serves as a 2 s timer: it calls shootAnim, which rearms itself,
		// so the shot renderers blink every 2 s.
		iTween.MoveBy(gameObject, new Hashtable(){
			{"amount", Vector3.zero},
			{"oncomplete", "shootAnim"},
			{"time", 2.0f}
		});
		
		StartCoroutine("die");
	}
	
	void shootAnim()
	{
		iTween.MoveBy(gameObject, new Hashtable(){
			{"amount", Vector3.zero},
			{"oncomplete", "shootAnim"},
			{"time", 2.0f}
		});
		shooterAnimators[0].enabled = !shooterAnimators[0].enabled;
		shooterAnimators[1].enabled = !shooterAnimators[1].enabled;
	}
	
	IEnumerator die()
	{
		// Fades the screen in, waits 1.5 s, then reloads the current level.
		Utils.Fade(Utils.States.In);
		yield return new WaitForSeconds(1.5f);
		Application.LoadLevel(Application.loadedLevel);
	}
}
