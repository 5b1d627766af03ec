namespace EduUtils.Common {
	using UnityEngine;

	/**
	* @version 1.0
	* @since 1.0
	* 
	* Base camera script with support for aspect ratio conservation. All more specific camera scripts should derive from this
	* 
	*/
	public class EDUCam : MonoBehaviour {

		public Vector3 mousePosition{ get{ return getMousePosition();}}
	
		public Camera attachedCamera;

		public bool levelLoadRequested = false;

		public static EDUCam Instance;
		
		/// <summary>
		/// 16:9.
		/// </summary>
		float targetaspect = 1.7777778f;		//The aspect ratio the game is desiged in

		//use awake instead of start to position the camera before anything in the scene is runned, like OnEnable on valnedexGUI
		void Awake(){
			this.attachedCamera = this.gameObject.GetComponent<Camera>();
			// Whichever EDUCam wakes last becomes Instance.
			EDUCam.Instance = this;
			this.updateAspect();
		}

		public void updateAspect(){
			this.updateAspect(Screen.width, Screen.height);
		}

		/**
		* Handle resizing black bars to conserve aspect ratio
		*/
		public void updateAspect(int sWidth, int sHeight){
			
			//determine the game window's current aspect ratio
			float windowaspect = (float)sWidth / (float)sHeight;

			//current viewport height should be scaled by this amount
			float scaleheight = windowaspect / this.targetaspect;
			
			// With the 16:9 target, a 4:3 window gives scaleheight 0.75, so the view is 0.75 high
			// at y 0.125. A 2560x1080 window gives 1.333, so the view is 0.75 wide at x 0.125.
			if( scaleheight < 1.0f ){
				//If the screen is taller then target aspect ratio we need to get letter boxes
				Rect rect = this.attachedCamera.rect;
				
				rect.width = 1.0f;
				rect.height = scaleheight;
				rect.x = 0;
				rect.y = (1.0f - scaleheight)/2.0f;
				
				this.attachedCamera.rect = rect;
			} else {
				//Screen is wider then target aspect ratio, get pillarbox
				float scalewidth = 1.0f / scaleheight;
				
				Rect rect = this.attachedCamera.rect;
				
				rect.width = scalewidth;
				rect.height = 1.0f;
				rect.x = (1.0f - scalewidth) / 2.0f;
				rect.y = 0;
				
				this.attachedCamera.rect = rect;
			}
			
		}

		Vector3 getMousePosition(){
			return Input.mousePosition;
		}

		void Update(){
		}

	}
}
