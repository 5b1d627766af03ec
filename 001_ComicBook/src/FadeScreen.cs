/*
 * Covers and uncovers the screen in OnGUI with a full-screen texture, the edu_logo image and an
 * optional caption, drawn at a changing alpha. The FadeIn and FadeOut overloads set the
 * background, caption, start alpha and direction, then enable Instance. Each OnGUI step moves
 * alpha by speed times deltaTime within 0 to 1, raises FadeEvent once on reaching 1 or 0, and
 * disables Instance once the screen is clear. BlackScreen(true, ...) instead draws the background
 * still, with no alpha change. The coroutines chain a fade in, a wait and a fade out.
 */
using UnityEngine;
using System.Collections;
using EduUtils.Visual.FadeScreen;
using UnityEngine.Events;

public class FadeScreen : MonoBehaviour {

	public static FadeScreen Instance;
	public Texture blackScreen;
	public Texture whiteScreen;
	public Texture colorBgTemp;
	public bool isFading;
	public bool isFadingIn;
	public bool isFadingOut;

	private float alphaColor = 1.0f;
	private string textScreen;
	/// <summary>
	/// Defaults to 0, so with alpha at 1 an enabled screen that was never told to fade starts
	/// clearing.
	/// </summary>
	private int fade; //1 - fadeIn , 0 - fadeOut
	private Color myAlphaColor;
	private bool isNotFade = false;

    private Texture2D logo;

	/// <summary>
	/// Raised when a fade has covered the screen (VISIBLE) or cleared it (INVISIBLE).
	/// </summary>
	public event UnityAction<FadeScreen, FadeState> FadeEvent;
	/// <summary>
	/// How much alpha a second a fade changes; FadeIn(time) and FadeInOut set it.
	/// </summary>
	private float speed = 0.3f;

	
	void Awake(){ Instance = this; }
	void OnDisable(){ isFading = false; }
	// Use this for initialization
	void Start () {

		if (colorBgTemp == null)
		{
			colorBgTemp = blackScreen;
		}

        logo = Resources.Load("edu_logo") as Texture2D;
	}
	
	void OnGUI () {
		if( isNotFade ){
			GUI.DrawTexture(new Rect(-10,-10, Screen.width + 20, Screen.height + 20), colorBgTemp);
		}else{
			isFading = true;

			if (fade == 1){
				// Comparing with the value before this step makes the event fire only on the frame
				// alpha reaches 1. At the default speed of 0.3 a fade takes about 3.3 s; FadeIn(2)
				// sets 0.5, so it takes 2 s.
				float before = alphaColor;
				alphaColor+= speed * Time.deltaTime;
				alphaColor = Mathf.Clamp01(alphaColor);
				if (before < 1 && alphaColor == 1) Reached(FadeState.VISIBLE);
				
				myAlphaColor = GUI.color;
				myAlphaColor.a = alphaColor;
				GUI.color = myAlphaColor;

				// A depth of -1000 draws this over GUI from scripts that use a higher depth.
				GUI.depth = -1000;
				GUI.DrawTexture(new Rect(-10,-10,Screen.width + 20,Screen.height + 20), colorBgTemp);
                GUI.DrawTexture(new Rect(Screen.width / 2 - logo.width / 2, Screen.height / 2 - logo.height / 2, logo.width, logo.height), logo);
                GUI.Label(new Rect(Screen.width / 2 - 75, Screen.height / 2-25, 150, 50), textScreen);
				
				isFadingIn = true;
				isFadingOut = false;
				
				// Time.deltaTime shrinks with timeScale, so at 0 the alpha would never move;
				// forcing 1 keeps the fade running through a pause.
				if (Time.timeScale != 1.0f){
					Time.timeScale = 1.0f;
				}
			}
	
			if (fade == 0){
				float before = alphaColor;
				alphaColor+= -speed * Time.deltaTime;
				alphaColor = Mathf.Clamp01(alphaColor);
				if (before > 0 && alphaColor == 0) Reached(FadeState.INVISIBLE);
				myAlphaColor = GUI.color;
				
				myAlphaColor.a = alphaColor;
				GUI.color = myAlphaColor;
				
				GUI.depth = -1000;
			    GUI.DrawTexture(new Rect(-10,-10,Screen.width + 20,Screen.height + 20), colorBgTemp);
                GUI.DrawTexture(new Rect(Screen.width / 2 - logo.width / 2, Screen.height / 2 - logo.height / 2, logo.width, logo.height), logo);
                GUI.Label(new Rect(Screen.width / 2 - 75, Screen.height / 2-25, 150, 50), textScreen);
				
				if (alphaColor == 0){
					// Disabling the component ends the OnGUI calls, so nothing is drawn until a
					// Fade method enables it again. The component disabled is Instance, the
					// FadeScreen whose Awake ran last, which is not necessarily this one.
					Instance.enabled = false;
				}
				
				isFadingIn = false;
				isFadingOut = true;
				
				if (Time.timeScale != 1.0f){
					Time.timeScale = 1.0f;
				}
			}
		}
	}
	
	void Reached(FadeState state){
		if (FadeEvent != null) FadeEvent(this, state);
	}

	/// <summary>
	/// A fade screen of its own, covering the screen (VISIBLE) or clear (INVISIBLE), raising no
	/// event. It draws above every sprite, as on the sorting layer it names.
	/// </summary>
	public static FadeScreen CreateFadeScreen(FadeState state, string sortingLayer){
		FadeScreen screen = new GameObject("FadeScreen " + sortingLayer).AddComponent<FadeScreen>();
		screen.blackScreen = Texture2D.blackTexture;
		// VISIBLE starts at alpha 1 with fade 1, so the clamped step never crosses into 1 and no
		// event fires; INVISIBLE starts disabled at alpha 0. sortingLayer is used only in the
		// object's name.
		screen.alphaColor = state == FadeState.VISIBLE ? 1 : 0;
		screen.fade = state == FadeState.VISIBLE ? 1 : 0;
		screen.enabled = state == FadeState.VISIBLE;
		return screen;
	}

	/// <summary>
	/// Covers the screen in that many seconds.
	/// </summary>
	public void FadeIn(float time){
		FadeIn();
		// Set after FadeIn() so that it sticks; later calls without a time keep this speed, which
		// is why FadeInHoldOut's FadeOut also takes time seconds.
		speed = 1 / time;
	}

	/// <summary>
	/// Covers the screen in time seconds, stays covered for hold seconds, then clears in time seconds.
	/// </summary>
	public void FadeInOut(float time, float hold){
		StartCoroutine(FadeInHoldOut(time, hold));
	}

	IEnumerator FadeInHoldOut(float time, float hold){
		FadeIn(time);
		while (alphaColor < 1) yield return null;
		yield return new WaitForSeconds(hold);
		FadeOut();
	}

	private void SetColorBg(string colorBackground){
		// Any value other than white gives the black texture.
		if (colorBackground == "white") colorBgTemp = whiteScreen;
        else colorBgTemp = blackScreen;
	}

    public void BlackScreen(bool state, string colorBackground)
    {
        SetColorBg(colorBackground);
        isNotFade = state;
    }

	public void FadeIn(string strText, string colorBackground){
		SetColorBg(colorBackground);
		isNotFade = false;
		textScreen = strText;
		Instance.enabled = true;
		alphaColor = 0.0f;
		fade = 1;
	}
	
	public void FadeIn(string strText){
		SetColorBg("black");
		isNotFade = false;
		textScreen = strText;
		Instance.enabled = true;
		alphaColor = 0.0f;
		fade = 1;
	}
	
	public void FadeIn(){
		SetColorBg("black");
		isNotFade = false;
		textScreen = string.Empty;
		Instance.enabled = true;
		alphaColor = 0.0f;
		fade = 1;
	}
	
	public void FadeOut(string strText, string colorBackground){
		SetColorBg(colorBackground);
		isNotFade = false;
		textScreen = strText;
		Instance.enabled = true;
		alphaColor = 1.0f;
		fade = 0;
	}
	
	public void FadeOut(string strText){
		SetColorBg("black");
		isNotFade = false;
		textScreen = strText;
		Instance.enabled = true;
		alphaColor = 1.0f;
		fade = 0;
	}
	
	public void FadeOut(){
		SetColorBg("black");
		isNotFade = false;
		textScreen = string.Empty;
		Instance.enabled = true;
		alphaColor = 1.0f;
		fade = 0;
	}
	
	/// <summary>
	/// Fades in fully, holds 1.5 seconds, then fades out.
	/// </summary>
	public IEnumerator FadeInOut(string colorBackground){
		FadeIn(string.Empty, colorBackground);
		while (alphaColor < 1) yield return null;
		yield return new WaitForSeconds(1.5f);
		FadeOut(string.Empty, colorBackground);
		StopCoroutine("FadeInOut");
	}
	
	public IEnumerator FadeInOut(){
		FadeIn(string.Empty);
		while (alphaColor < 1) yield return null;
		yield return new WaitForSeconds(1.5f);
		FadeOut(string.Empty);
		StopCoroutine("FadeInOut");
	}
}
