/*
 * Builds the resolution menu with one button per allowed resolution and applies a chosen
 * resolution through a confirmation step. A click calls setResolution unconfirmed, which remembers
 * the fallback, opens a 15-second Yes/No MsgBox and switches the screen. msgboxResult then either
 * goes back to the fallback (on No or expiry) or stores the current screen size in the settings.
 * Confirmed calls write the settings, highlight the matching button and raise ResolutionUpdate,
 * which components such as MsgBox use to reposition. Resolutions pass between buttons, settings
 * and code as "WxH" strings.
 */
using UnityEngine;
using System.Collections;
using ALVITIA.Apex.ColdGUI;
//script to control the resoltions menu
public class Resolutions : MonoBehaviour
{
	public delegate void ScreenResUpdate(uint width,uint heigth);
	
	GUIGroup myGrp; //my gui group
	GUIButton[] myButton;
	private GUISkin orignialSkin;
	private Resolution fallBack;
	
	public static Resolutions instance;
	public GameObject rezBtnPrefab;
	public Resolution[] supportedResolutins;
	public SettingsManager sManager;
	
	private bool isFullscreen = true;
	
	public event ScreenResUpdate ResolutionUpdate;
	
	void Awake()
	{
		instance = this;
		myGrp = gameObject.GetComponent<GUIGroup>();
		// Outside the editor, only screen modes of at least 1000x760 are listed; the editor uses a
		// fixed test list of 16.
		if(!Application.isEditor)
		supportedResolutins = populateResolutions(Screen.resolutions);
		
		else
		{
			supportedResolutins = new Resolution[16];
			supportedResolutins[0] = StringToRes("1024x768");
			supportedResolutins[1] = StringToRes("1152x864");
			supportedResolutins[2] = StringToRes("1280x960");
			supportedResolutins[3] = StringToRes("1400x1050");
			supportedResolutins[4] = StringToRes("1600x1200");
			supportedResolutins[5] = StringToRes("2048x1536");
			supportedResolutins[6] = StringToRes("3200x2400");
			supportedResolutins[7] = StringToRes("4000x3000");
			supportedResolutins[8] = StringToRes("640x480");
			supportedResolutins[9] = StringToRes("800x480");
			supportedResolutins[10] = StringToRes("1280x768");
			supportedResolutins[11] = StringToRes("1280x1024");
			supportedResolutins[12] = StringToRes("2560x2048");
			supportedResolutins[13] = StringToRes("5120x4096");
			supportedResolutins[14] = StringToRes("852x480");
			supportedResolutins[15] = StringToRes("1266x602");
			
			
		}
		
		
		myButton = new GUIButton[supportedResolutins.Length];
		
		myGrp.enabled = false; //by default disable the resolution menu
        myGrp.Enabled = false;
		myGrp.Visible = false;
		
		for(int i = 0;i < supportedResolutins.Length;i++)
		{
			GameObject mBtn = Instantiate(rezBtnPrefab) as GameObject; //create a new button based on the prefab
			myButton[i] = mBtn.GetComponent<GUIButton>(); //get the botton component
			myButton[i].transform.parent = myGrp.transform; //position it relative to this script
			// Stacks the buttons 30 units apart: the fourth button, index 3, sits at 90.
			myButton[i].TranslateY = 30 * i; //position it below the previous one
			myButton[i].Label = ResToString(supportedResolutins[i]);
			myButton[i].ButtonDelegate += resClick;
		}
		// Taken from the prefab the buttons are copied from, so an empty list has it too.
		orignialSkin = rezBtnPrefab.GetComponent<GUIButton>().Skin; //backup the original skin;
	}
	
	void Start() {
		// Subscribed in Start rather than Awake so that MsgBox.instance, which MsgBox sets in its
		// Awake, exists.
		MsgBox.instance.MsgboxListeners += msgboxResult;
	}
	
	public void resClick(IGUIComponent sender)
	{		
		GUIButton btn = sender as GUIButton;
		Debug.Log("CLICKED:" + btn.Label);
		// Labels hold the "WxH" text from ResToString, so parsing a label gives back its size.
		Resolution tRez = StringToRes(btn.Label);
		
		// The resolution active before the switch becomes the fallback, used if the user answers
		// No or lets the countdown expire.
		setResolution(tRez.width,tRez.height,false,Screen.currentResolution);
		
	}
	
	public static string ResToString(Resolution rez)
	{
		return rez.width.ToString() + "x"+rez.height.ToString();
	}
	
	public static Resolution StringToRes(string str)
	{
		// "1280x960" splits on 'x' into "1280" and "960"; text without an 'x' makes the [1] index
		// throw, and non-digits make int.Parse throw.
		int w = int.Parse(str.Split('x')[0]);
		int h = int.Parse(str.Split('x')[1]);
		return new Resolution()
		{
			width = w,
			height = h
		};
	}
	
	public Resolution getDefaultResolution()
	{	
		Resolution res;
		// Outside the editor the last entry of Screen.resolutions is used; in the editor, the
		// current window size.
		if(!Application.isEditor)
		{
			res = Screen.resolutions[Screen.resolutions.Length - 1]; //get the last resolution supported by the screen
		}
		else
		{//for testing purposes. Do not delete!
			res = new Resolution();
			res.width = Screen.width;
			res.height = Screen.height;
			
		}
		return res;
	}
	
	public bool setCurrentRez(string res)
	{
		// Every button first gets the shared original skin back, so at most one is highlighted at
		// a time.
		for(int i=0;i< myButton.Length;i++)
		{
			myButton[i].Skin = orignialSkin;
		}
		
		for(int i = 0;i < myButton.Length;i++)
		{					
			if(myButton[i].Label == res)
			{
				// The matched button gets its own copy of the skin, so changing its text colour
				// leaves the shared skin and the other buttons unchanged; only the first matching
				// label is marked.
				myButton[i].Skin = Instantiate(orignialSkin) as GUISkin; //backup the original skin
				myButton[i].Skin.button.normal.textColor = new Color(41f/255f,131f/255f,63f/255f);
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Reports whether a "WxH" string is one of the listed resolutions, without touching any skin.
	/// </summary>
	public bool verifyCurrentRes(string res)
	{
		for(int i = 0;i < myButton.Length;i++)
		{					
			if(myButton[i].Label == res)
			{
				return true;
			}
		}
		return false;
	}
	
	public void setResolution(int width,int heigth,bool alreadyConfirmed, Resolution fallback)
	{
		
		if(alreadyConfirmed)
		{
			// The confirmed path applies and saves the size at once, with no MsgBox.
			Screen.SetResolution(width, heigth, isFullscreen);
			//the initial resolution was ok. Accepting and updating config files
			sManager.setResolution((uint)width,(uint)heigth);
			setCurrentRez(width+"x"+heigth);
			ResolutionUpdate((uint)width,(uint)heigth);
			
		}else
		{
			fallBack = fallback;
			// The box is shown before the switch; its text counts down from 15, and the answer
			// comes back here through msgboxResult.
			MsgBox.instance.showMsgBox(MsgBox.MsgboxButtons.YES_NO,"Is this resolution showing correctly? Your screen will reset in &c seconds.",15);
			Screen.SetResolution(width, heigth, isFullscreen);
			ResolutionUpdate((uint)width,(uint)heigth);
			
		}		
	}
	
	private void msgboxResult(int result)
	{
		// 0 comes from No or an expired countdown; the fallback is applied as already confirmed,
		// so it is written to the settings without asking again.
		if(result == 0)
		{
			//do not overide... use the original fallback
			setResolution(fallBack.width,fallBack.height,true,fallBack);
		}else
		{
			// Any other result keeps what the screen now reports and stores it as the confirmed
			// resolution.
			sManager.setResolution((uint)Screen.width,(uint)Screen.height);
			setCurrentRez(Screen.width+"x"+Screen.height);
		}
	}
	
	private Resolution[] populateResolutions(Resolution[] screenResolutions) //test if a given resolution if ok to display
	{
		System.Collections.ArrayList al = new System.Collections.ArrayList();
		for(int i = 0;i < screenResolutions.Length;i++)
		{
			// For example, 1024x768 passes, while 800x600 and 1280x720 do not.
			if(screenResolutions[i].width >= 1000 && screenResolutions[i].height >= 760)
			{
				al.Add(screenResolutions[i]);
			}
		}		
		return al.ToArray(typeof(Resolution)) as Resolution[];
	}
	
	public void dispatchResChange()
	{
        // Raises the event again with the current screen size, without changing the resolution.
        ResolutionUpdate(((uint)Screen.width), ((uint)Screen.height));
	}
}
