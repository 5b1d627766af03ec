namespace EduUtils.Characters
{
	using UnityEngine;

	[RequireComponent(typeof(Rigidbody2D))]
	public class FlappyChar : MonoBehaviour {

		/// <summary>
		/// A click on an object carrying a component with one of these type names adds no force.
		/// </summary>
		public string[] hitExceptionScriptNames = new string[]{"GameCloseButton"};
		public float forceToAdd = 2f;

		public float speed = 4;

		//Char is added force only when game is on
		public bool dead = true;


		private Rigidbody2D body;

		//referenced by shortcut 'gameObject'
		protected void Awake(){
			this.body = gameObject.GetComponent<Rigidbody2D>();
		}

		//Starts the flying of character
		public void Init(){
			this.dead = false;
		}

		private bool checkHit( RaycastHit2D hit ){
			return( hit.collider != null );
		}

		/// <summary>
		/// The body is kinematic while dead, so gravity and forces do not move it until Init.
		/// </summary>
		void Update(){
			if( this.dead ){
				this.body.isKinematic = true;
			} else {
				this.body.isKinematic = false;
			}


			//Adding force when user clicks up
			if( Input.GetMouseButtonDown(0) ){
				Vector3 mouse = Common.EDUCam.Instance.mousePosition;
				Ray castPoint = Camera.main.ScreenPointToRay( mouse );

				//Avoid adding force if close button is hit
				RaycastHit2D hit = Physics2D.Raycast(castPoint.origin, castPoint.direction);
				if( this.checkHit(hit) ){
					foreach(string name in this.hitExceptionScriptNames){
						if( hit.collider.gameObject.GetComponent( name ) != null ){
							return;
						}
					}
				}

				this.body.AddForce(new Vector2(0, this.forceToAdd));
			}
		}

		/// <summary>
		/// Runs after Update. While alive, horizontal velocity is forced to speed each frame and
		/// rotation is held within ±45 degrees.
		/// </summary>
		void LateUpdate(){
			if( this.dead ){
				return;
			}

			//Keep forward speed constant always
			this.body.velocity = new Vector2(this.speed, this.body.velocity.y);

			//Clamp rotation to look nicer
			this.body.rotation = Mathf.Clamp(this.body.rotation, -45f, 45f);
		}
	}
}
