/*
 * Steers the rocket along the lower half of a circle centred on the screen, whose radius is the
 * world distance from the centre to the left edge at depth 2.2213. While the in-game menu state is
 * 0, the arrow or A/D keys change the angle by 2 degrees per frame, and the position is recomputed
 * every frame. It also fades a centred tip image in and out and plays or stops the steering
 * sounds.
 */
using UnityEngine;
using System.Collections;

public class M0_RocketControler : MonoBehaviour
{
	public bool tipShouldShow = false;

	public GameObject Rocket;
	public Vector2 cPosition;
	public Vector3 screenCenterWorld;
	public Vector3 screenLeftMiddle;

	public float raza;
	public float x0;
	public float y0;
	public KeyCode lastPressed;
		
	public GameObject sphere;
	
	public float cAngle;
	
	public Texture2D m0TipImg;
	
	InGameMenu menuRef;
	
	float cAlpha = 0f;
	
	void Start()
	{
		menuRef = GameObject.Find("InGameMenuRoot").GetComponent<InGameMenu>();
		cAngle = DataMissions.Instance.rocketCurrentAngle;
		
		screenCenterWorld = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2,Screen.height/2,2.2213f));
		screenLeftMiddle = Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height/2,2.2213f));
		cPosition = new Vector2(0, 1);
		raza = screenCenterWorld.x - screenLeftMiddle.x;
        float magang = (cAngle * Mathf.PI) / 180;

        // An angle of -90 gives sin = -1 and cos = 0, so the rocket sits straight below the
        // centre.
        float yp = screenCenterWorld.y + (raza * Mathf.Sin(magang));
        float xp = screenCenterWorld.x + (raza * Mathf.Cos(magang));
		
		Rocket.transform.position = new Vector3(xp, yp, Rocket.transform.position.z);
	}

	void Update()
	{
		ManageSpaceShipEffects();
		if (menuRef.MenuState == 0)
		{
			if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
	        {
	            // The checks keep the angle within -180 to 0, the lower half of the circle.
	            if(cAngle + 2f <= 0f)
	            cAngle += 2f;
	        }
	        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
	        {
	            if(cAngle - 2f >= -180f)
	            cAngle -= 2f;
	        }
		}
		
		
		float magang = (cAngle * Mathf.PI) / 180;

        float yp = screenCenterWorld.y + (raza * Mathf.Sin(magang));
        float xp = screenCenterWorld.x + (raza * Mathf.Cos(magang));
		
		Rocket.transform.position = new Vector3(xp, yp, Rocket.transform.position.z);
	}

	public void showTip()
	{
		// The image fades in over 2 s; fadeInComplete then holds it for 3 s and fades it out over
		// 2 s, after which fadeOutComplete hides it.
		tipShouldShow = true;
		cAlpha = 0f;
		
		Hashtable hash = new Hashtable();
		
		hash.Add("from", 0f);
		hash.Add("to", 1f);
		hash.Add("easetype", iTween.EaseType.linear);
		hash.Add("time", 2f);
		hash.Add("onupdate", "changeGUIAlpha");
		hash.Add("oncomplete", "fadeInComplete");
				
		
		iTween.ValueTo(this.gameObject, hash);
	}
	
	void changeGUIAlpha(float val)
	{
		cAlpha = val;
	}
	
	void fadeInComplete()
	{
		Hashtable hash = new Hashtable();
		
		hash.Add("delay", 3f);
		hash.Add("from", 1f);
		hash.Add("to", 0f);
		hash.Add("easetype", iTween.EaseType.linear);
		hash.Add("time", 2f);
		hash.Add("onupdate", "changeGUIAlpha");
		hash.Add("oncomplete", "fadeOutComplete");
		
		iTween.ValueTo(this.gameObject, hash);
	}
	
	void fadeOutComplete()
	{
		tipShouldShow = false;
	}
	
	void OnGUI()
	{
		if(tipShouldShow)
		{
			Color c = GUI.color;
			c.a = cAlpha;
			GUI.color = c;
			GUI.DrawTexture(new Rect(Screen.width/2 - m0TipImg.width/2, Screen.height/2 - m0TipImg.height/2, m0TipImg.width, m0TipImg.height), m0TipImg);
			// Alpha is set back to 1 so later GUI drawing is not faded.
			c.a = 1f;
			GUI.color = c;
		}
	}

	void ManageSpaceShipEffects()
	{	if(Application.loadedLevelName == "mission_0")
		{
			// The steering sound starts only on a key press and only in mission_0.
			if( Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A)) EffectsSoundsStorage.Instance.PlaySound( gameObject , EffectsSoundsStorage.Instance.eff_RocketDirection );	
		}
		// Stops this object's audio whenever no steering key is held.
		if( !Input.GetKey(KeyCode.RightArrow) && !Input.GetKey(KeyCode.D) && !Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.A) && gameObject.audio != null) 	gameObject.audio.Stop();
	}
}
