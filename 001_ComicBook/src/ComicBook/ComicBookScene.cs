namespace ComicBook
{
using UnityEngine;
using System;
using System.Collections;
using EduUtils.Visual.FadeScreen;
using UnityEngine.Events;

	public class ComicBookScene : MonoBehaviour
	{
		public ComicBookSlide[] allSlides;

		private bool currentSlideFinished;
		
		private bool currentSceneFinished;

		private FadeScreen fScreen;

		public bool activateDebugMode;
		public bool AdvanceSlideOnlyWithClick;
		public bool AdvanceSceneOnlyWithClick;
		public bool AllowClickToSkip = true;

		public string nextScene;
		public float nextSceneDelay = 1;

		/// <summary>
		/// Starts at -1 so the first StartNextSlide opens slide 0. After the last slide it reaches
		/// allSlides.Length and keeps growing.
		/// </summary>
		public int currentSlideIndex = -1;

		public event UnityAction LastSceneFinished;

		void Start()
		{
			// Overwrites the Inspector value, so after the last slide the next scene loads only on
			// a click.
			this.AdvanceSceneOnlyWithClick = true;
			fScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "foreground9");			
			
			// Slide completion is wired once here, so changing AdvanceSlideOnlyWithClick later
			// does not rewire it.
			foreach (ComicBookSlide slide in allSlides)
			{
				if(AdvanceSlideOnlyWithClick){
					slide.SlideComplete += MarkCurrentSlideFinished;
				}else{
					slide.SlideComplete += StartNextSlide;
				}

				slide.Init();
			}

			if( activateDebugMode ){
				if( Application.isEditor ){
					Debug.LogWarning("Scene debug is enabled, press and hold 1....9 to set timescale to 10% etc.");
				} else {
					throw new System.Exception("Should not use debug mode outside of editor!");
				}
			}
			
			// go!
			StartNextSlide();
		}

		void MarkCurrentSlideFinished(ComicBookSlide target = null){
			currentSlideFinished = true;
		}

		void StartNextSlide(ComicBookSlide target=null)
		{
			this.currentSlideFinished = false;

			// move the index up
			currentSlideIndex++;
			
			// if we are going to a new slide
			if (currentSlideIndex < allSlides.Length)
			{
				//initialize slides if this is first one, else the previous slide has initialized this slide already
				allSlides[currentSlideIndex].StartActions();
			}
			else
			{
				// With no slides, Start reaches this at once.
				currentSceneFinished = true;
				
				if(!AdvanceSceneOnlyWithClick){
					StartCoroutine(this.LoadNextScene());
				}
				
				Debug.Log("Scene done!");
			}
		}
		
		IEnumerator LoadNextScene(){

			if (!AdvanceSceneOnlyWithClick) {
				yield return new WaitForSeconds( this.nextSceneDelay );
			}

			if( !string.IsNullOrEmpty(this.nextScene) ){
				
				fScreen.FadeIn(0.7f);
				// Waits as long as the fade before loading.
				yield return new WaitForSeconds(0.7f);
				
				// go to the next scene!
				UnityEngine.SceneManagement.SceneManager.LoadScene( this.nextScene );

			} else {
				// With no next scene set, LastSceneFinished listeners decide what happens next.
				if (this.LastSceneFinished != null) {
					this.LastSceneFinished();
				}
			}
		}


		void Update()
		{
			if( this.activateDebugMode ){
				bool foundTrue = false;
				KeyCode[] trigger = new KeyCode[]{
					KeyCode.Alpha1, 
					KeyCode.Alpha2, 
					KeyCode.Alpha3, 
					KeyCode.Alpha4, 
					KeyCode.Alpha5, 
					KeyCode.Alpha6, 
					KeyCode.Alpha7, 
					KeyCode.Alpha8, 
					KeyCode.Alpha9
				};

				KeyCode[] numTrigger = new KeyCode[]{
					KeyCode.Keypad1, 
					KeyCode.Keypad2, 
					KeyCode.Keypad3, 
					KeyCode.Keypad4, 
					KeyCode.Keypad5, 
					KeyCode.Keypad6, 
					KeyCode.Keypad7, 
					KeyCode.Keypad8, 
					KeyCode.Keypad9
				};

				for( int i = 0; i < trigger.Length; ++ i ){
					if( Input.GetKey(trigger[i]) || Input.GetKey(numTrigger[i]) ){
						foundTrue = true;
						// Key n sets timeScale to n/10, e.g. 3 gives 0.3. If several keys are
						// held, the highest wins, and releasing all of them resets the scale to 1
						// every frame.
						Time.timeScale = (i + 1)/10f;
					}
				}

				if( !foundTrue ){
					Time.timeScale = 1;
				}
			}

			// are they clicking?
			if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
			{
				// find out if they are clicking on an object
				RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero); 
				// A click on an object named "closebtn" never skips or advances.
				if(hit.collider != null && hit.collider.gameObject.name == "closebtn") {
					return;
				}
				if(this.AdvanceSceneOnlyWithClick && this.currentSceneFinished){
					// Cleared so a second click does not load the next scene again.
					this.currentSceneFinished = false;
					StartCoroutine(this.LoadNextScene());
					return;
				}

				//if current slide has quiz, we wait for user to push the button, no skipping
				if (currentSlideIndex < allSlides.Length) {
					// A pending QuestionAction blocks click-skipping. The index guard is needed
					// because currentSlideIndex can pass the last slide.
					ComicBookSlide currentSlide = allSlides[currentSlideIndex];
					if(currentSlide.CurrentActionIndex < currentSlide.actions.Count && currentSlide.actions[currentSlide.CurrentActionIndex] != null){
						if(currentSlide.actions[allSlides[currentSlideIndex].CurrentActionIndex] is ComicBook.Actions.QuestionAction){
							return;
						}
					}
				}

				// While a slide is running, a click skips its current action when AllowClickToSkip
				// is set. Once the slide is finished, a click advances only in click-to-advance mode.
				if( AllowClickToSkip && !currentSlideFinished && currentSlideIndex < allSlides.Length ){
					allSlides[currentSlideIndex].DoSkipAction();
				} else if (currentSlideFinished) {
					if(AdvanceSlideOnlyWithClick){
						StartNextSlide();
					}
				}
			}
		}

	}
}
