namespace EduUtils.Characters
{
	using UnityEngine;
	using UnityEngine.Events;


	/**
	 * 
	 * RocketChar manages a container controlled by player. Refer to annotated fields for needed configurations.
	 * 
	 * Collisions are forwarded to RocketCharHit listeners and triggers to RocketCharTriggered listeners.
	 * 
	 */
	public class RocketChar : MonoBehaviour {

		public string[] exceptioNames = new string[]{"Arrow"};

		public bool canMove = true;
		public float horizontalSpeed = 0.5f;
		public float jumpMaxForce = 500f;

		public float minX;
		public float maxX;

		public GameObject leftArrow;
		public GameObject rightArrow;

		//Assigned in the Awake()
		[ReadOnly]
		public Rigidbody2D body;

		/**
		* Events raised on collision and trigger with their parameters
		*/
		public event UnityAction<RocketChar, Collider2D, Collision2D> RocketCharHit;
		public event UnityAction<RocketChar, Collider2D> RocketCharTriggered;
		
		/**
		* Init variables and hide arrows
		*/
		private void Awake(){
			this.body = this.GetComponent<Rigidbody2D>();

			if( this.leftArrow != null ){
				this.leftArrow.SetActive(false);
			}
			if( this.rightArrow != null ){
				this.rightArrow.SetActive(false);
			}
		}

		/**
		* Added force to make character go up.
		*/
		public void addJump(){

			//to adjust velocity we first need to nullify velocity adjusting falling->ascending height
			if( this.body.velocity.y < 0 ){
				// This zeroes the x velocity too, not only the fall.
				this.body.velocity = Vector2.zero;
			}

			//Calculation needed since adding force depends on physics step.
			float currentForce = (this.body.velocity.y/Time.fixedDeltaTime) * this.body.mass;

			// currentForce is the force that would reach the current upward velocity in one
			// physics step, so a jump only tops up to jumpMaxForce. With mass 1, fixedDeltaTime
			// 0.02 and vy 2, currentForce is 100 and 400 is added, ending near 500 × 0.02 = 10
			// upward.
			if( this.jumpMaxForce - currentForce > 0 ){
				this.body.AddForce( new Vector2(0, this.jumpMaxForce - currentForce) );
			}
		}

		/**
		* Callback for trigger, should be unwired if game is not controlled
		*/
		private void OnTriggerEnter2D(Collider2D collider){
			// Raised only when a listener is attached. The same applies to RocketCharHit.
			if (this.RocketCharTriggered != null) {
				this.RocketCharTriggered(this, collider);
			}
		}

		/**
		* Forwards the collision to RocketCharHit listeners.
		*/
		private void OnCollisionEnter2D(Collision2D col){
			if (this.RocketCharHit != null) {
				this.RocketCharHit(this, col.collider, col);
			}
		}

		/**
		* Executed time to time only movement is done here
		*/
		protected virtual void FixedUpdate(){
			// Inside FixedUpdate, Time.deltaTime equals fixedDeltaTime, so a step is
			// horizontalSpeed × fixedDeltaTime, e.g. 0.5 × 0.02 = 0.01 units. Holding both
			// directions cancels out.
			if( Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A) ||this.goLeft ){
				this.moveLeft();
			}
			if( Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D) ||this.goRight ){
				this.moveRight();
			}

		}			

		private bool goLeft, goRight;

		/**
		* Make sure boundaries are not crossed and move left
		*/
		public void moveLeft(){
			if( !this.canMove ){
				return;
			}

			float currMove = this.horizontalSpeed * Time.deltaTime;
			Vector3 position = this.gameObject.transform.position;
			
			// A step that would cross minX is skipped entirely, so the character can stop up to
			// one step short of the bound. moveRight does the same with maxX.
			if( position.x - currMove >= this.minX ){
				position.x -= currMove;
			}
			
			// Moves the transform directly, not through the Rigidbody2D.
			this.gameObject.transform.position = position;
		}
		
		public void moveRight(){
			if( !this.canMove ){
				return;
			}
			
			float currMove = this.horizontalSpeed * Time.deltaTime;
			Vector3 position = this.gameObject.transform.position;
			
			if( position.x + currMove <= this.maxX ){
				position.x += currMove;
			}
			
			this.gameObject.transform.position = position;
		}
	}
}
