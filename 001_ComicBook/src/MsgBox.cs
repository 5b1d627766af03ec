/*
 * Shows a modal message box centred on the screen, hiding a set of other GUI roots while it is
 * open and restoring their saved flags when it closes. A caller subscribes to MsgboxListeners,
 * then calls showMsgBox; a button press or an expired countdown invokes the listeners with a
 * result code and closes the box. The countdown overload replaces each "&c" in the text with the
 * remaining seconds, and Update refreshes that text every frame. The box follows the Resolutions
 * update event, so it is centred again whenever the screen size changes.
 */
using UnityEngine;
using ALVITIA.Apex.ColdGUI;
public class MsgBox :  MonoBehaviour {
	public GUIRoot[] otherGUIRoots;
	public GUILabel label;
	public GUIButton yesBtn;
	public GUIButton noBtn;
	public GUIButton okBtn;
	private GUIGroup myGrp;
	
	private string currentText;
	
	private float cTime;
	private uint countDown; //for countdown msgboxes
	private bool hasCounter;
	private string originalText;
	
	private RootState[] rStates;  //meant to save the other guiroot states and restore them after the resolution change;
	
	public static MsgBox instance;
	public delegate void MsgboxListener(int result);
	//0 is no or an expired countdown, 1 is yes, 2 is ok
	
	public enum MsgboxButtons
	{
		OK_ONLY = 0,
		YES_NO = 1
	}
	
	private GUIRoot myRoot;
	
	public event MsgboxListener MsgboxListeners;
	
	/// <summary>
	/// Holds one root's MonoBehaviour enabled flag, its GUI Enabled flag and its Visible flag, in
	/// that order.
	/// </summary>
	struct RootState{
		public bool enabled;
		public bool Enabled;
		public bool Visble;
		
		public RootState(bool e,bool E, bool V){
			enabled = e;
			Enabled = E;
			Visble = V;
		}
	}
    void Awake(){
        instance = this;
    }    
	void Start () {
		Resolutions.instance.ResolutionUpdate += updatePosition;
		myGrp = gameObject.GetComponent<GUIGroup>();
		myRoot = myGrp.Root as GUIRoot;
		
		// The box stays hidden until showMsgBox is called.
		myGrp.Enabled = false;
		myGrp.enabled = false;
		myGrp.Visible = false;
		
		okBtn.ButtonDelegate += okClick;
		yesBtn.ButtonDelegate += yesClick;
		noBtn.ButtonDelegate += noClick;

	}
	
	public void updatePosition(uint screenWidth,uint screenHeigth)
	{
		Debug.Log("Setting position relative to: "+screenWidth+"x"+screenHeigth);
		myRoot.UsingFullScreen = false;
		myRoot.Width = (float)screenWidth;
		myRoot.Height = (float)screenHeigth;
		// Centres the group: with a 1280-wide screen and a 400-wide group, TranslateX is 640 - 200
		// = 440; the halving is integer division on uint, so a 1281-wide screen also gives 640.
		myGrp.TranslateX = (float)(screenWidth / 2) - myGrp.AbsoluteWidth() / 2;
		myGrp.TranslateY = (float)(screenHeigth / 2) - myGrp.AbsoluteHeight() / 2;
	}
	
	private void okClick(IGUIComponent sender)
	{
		MsgboxListeners(2);
		closeMe();
	}
	
	private void yesClick(IGUIComponent sender)
	{
		MsgboxListeners((int)MsgboxButtons.YES_NO);
		closeMe();
	}
	
	private void noClick(IGUIComponent sender)
	{
		MsgboxListeners(0);
		closeMe();
	}
	
	public void showMsgBox(MsgboxButtons buttons, string label)
	{
		// Removed before it is added, so repeated shows do not pile up subscriptions.
		Resolutions.instance.ResolutionUpdate -= updatePosition;
		Resolutions.instance.ResolutionUpdate += updatePosition;
		
		// Raises the resolution event with the current screen size, so updatePosition centres the
		// box before it appears.
		Resolutions.instance.dispatchResChange(); // update the position
		GUIRoot[] groots = otherGUIRoots;
		rStates = new RootState[groots.Length];
		for(int i=0;i < groots.Length;i++)
		{
			// Saves each root's flags before switching them off; closeMe restores them by the same
			// index, so otherGUIRoots must not change while the box is open.
			rStates[i] = new RootState(groots[i].enabled,groots[i].Enabled,groots[i].Visible);
			groots[i].enabled = false;
			groots[i].Enabled = false;
			groots[i].Visible = false;
		}
		//enable this component
		myGrp.enabled = true;
		myGrp.Enabled = true;
		myGrp.Visible = true;
		hasCounter = false;
		cTime = Time.time;
		setActiveButtons(buttons);
		currentText = label;
				
	}
	
	public void showMsgBox(MsgboxButtons buttons,string label,uint countdown)
	{
		// The base overload sets hasCounter to false, so the counter fields are set only after it
		// returns.
		showMsgBox(buttons,label);
		// For example, "reset in &c seconds" with 15 becomes "reset in 15 seconds"; originalText
		// keeps the "&c" so Update can rebuild the text as the number falls.
		currentText = currentText.Replace("&c",countdown.ToString());
		originalText = label;
		countDown = countdown;
		hasCounter = true;
	}
	
	private void setActiveButtons(MsgboxButtons buttons)
	{
		switch(buttons)
		{
		case MsgboxButtons.OK_ONLY:
			yesBtn.Visible = false; yesBtn.enabled = false; yesBtn.Enabled = false;
			noBtn.Visible = false; noBtn.enabled = false; noBtn.Enabled = false;
			okBtn.Visible = true; okBtn.enabled = true; okBtn.Enabled = true;	
			break;
		case MsgboxButtons.YES_NO:
			yesBtn.Visible = true; yesBtn.enabled = true; yesBtn.Enabled = true;
			noBtn.Visible = true; noBtn.enabled = true; noBtn.Enabled = true;
			okBtn.Visible = false; okBtn.enabled = false; okBtn.Enabled = false;			
			break;
		}
	}
	// Update is called once per frame
	void Update () {
		// Counts down once per second while the box is visible; cTime is set to the time of the
		// show, so the first tick comes a second after it.
		if(Time.time - cTime >= 1 && myGrp.Visible && hasCounter) //having a countdowd
		{
			cTime = Time.time;
			countDown --;
		}
		if(hasCounter)
			currentText = originalText.Replace("&c",countDown.ToString());
		
		label.Text = currentText;
		if(countDown == 0 && hasCounter)
		{
			// Cleared before the listeners run, so the expiry is reported once, and they receive
			// 0, the same code as No.
			hasCounter = false;
			MsgboxListeners((int)MsgboxButtons.OK_ONLY);
			closeMe();
		}
	}
	
	private void closeMe()
	{
		GUIRoot[] groots = otherGUIRoots;
		myGrp.enabled = false;
		myGrp.Enabled = false;
		myGrp.Visible = false;
		for(int  i = 0;i < groots.Length;i++)
		{
			groots[i].enabled = rStates[i].enabled;
			groots[i].Enabled = rStates[i].Enabled;
			groots[i].Visible = rStates[i].Visble;
		}
	}
	
	public void resetEvents()
	{
		MsgboxListeners = null;
	}
}
