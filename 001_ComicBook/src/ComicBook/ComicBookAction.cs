namespace ComicBook
{
	using UnityEngine;


	/// <summary>
	/// Actions are the Comic Book event system.
	/// 
	/// Create new ComicBookActions in /Actions. Actions form the many ways a scene can progess
	/// from one state of the scene to the next.
	/// 
	/// Implement only DoAction to create a simple Action.
	/// 
	/// Implement your own constructor to create Action groups or other ways to extend
	/// how Actions are fired off. Listen for the ComicBookAction.ActionComplete event to
	/// create a dependency among key events in your scene
	/// </summary>
	[ExecuteInEditMode]
	public abstract class ComicBookAction : MonoBehaviour
	{
		#region Constants

		/// <summary>
		/// The ACTION_IS_SANE editor preference key identfies an action as tested and reviewed.
		/// </summary>
		public const string SANE = "ACTION_IS_SANE";

		#endregion

		#region Event Defs and Dispatchers
		/// <summary>
		/// Delegate for ActionComplete Dispatcher
		/// </summary>
		/// <param name='action'>
		/// The Action that is completing
		/// </param>
		public delegate void ActionCompleteDeleage(ComicBookAction action);

		/// <summary>
		/// The ActionCompleteDeleage event. This event will be triggered when an action finishes.
		/// Scenes listen for this event to fire off further actions
		/// </summary>
		public event ActionCompleteDeleage ActionComplete;

		/// <summary>
		/// This method MUST BE CALLED on an Action at the end of its behavior.
		/// It is RECOMMENDED that MonoBehaviors call it in 
		/// Update after behavior has ended.
		/// </summary>
		public void DispatchComplete()
		{
			// Set before listeners run, so a listener already sees the action as complete.
			this.isComplete = true;

			// Nothing is raised without a listener, and isComplete is then the only record of
			// completion.
			if( this.ActionComplete != null )
				this.ActionComplete(this);
		}

		#endregion


		/// <summary>
		/// Describes the tag for this action in the hierarchy.
		/// 
		/// You should use this attribute to name the Action as it will progress in your scene
		/// </summary>
		[Header("General Properties")]
		public string ActionTag;

		/// <summary>
		/// Specifies how to handle skipping for this action.
		/// </summary>
		[SerializeField]
		int _SkipGroup = 0;
		/// <summary>
		/// A property over a serialized field, so the value shows in the Inspector and can still be
		/// set from code.
		/// </summary>
		public int SkipGroup {
			get {return _SkipGroup;}
			set {_SkipGroup = value;}
		}

		/// <summary>
		/// Specifies if slide mechanism should wait to finish before
		/// proceding with next mechanism
		/// </summary>
		public bool WaitToFinishBeforeNextAction = true;


		#region Properties
		[Header("Read-Only Properties")]
		/// <summary>
		/// Identifies read only if this Action is complete. This property is the
		/// accepted way to determine when an Action is complete in case you are
		/// not listening for the ActionCompleteEvent.
		/// </summary>
		[ReadOnly]
		public bool isComplete = false;

		/// <summary>
		/// The index of this Action as added to its owning Slide. Stored here
		/// merely for debugging purposes.
		/// </summary>
		[ReadOnly]
		public int Index = 0;
		#endregion

		/// <summary>
		/// Optional initialization method.
		/// </summary>
		public virtual void Init() {

		}

		#region Abstracts
		// define the action
		/// <summary>
		/// The heart of the ComicBookAction. This action is invoked (fired) when this
		/// Action is added to a running Slide.
		/// </summary>
		/// <returns>
		/// The estimated duration of the animation you have added.
		/// </returns>
		public abstract float DoAction();

		// give a sanity report on what you've wired up
		/// <summary>
		/// Checks sanity of this Action, and is used to automatically alert
		/// scene authors of potential problems with their scenes. Learn more
		/// about the sanity checker with the README.
		/// </summary>
		/// <returns>
		/// Report details of the sanity check to the Editor.
		/// </returns>
		public abstract string SanityCheck();
		
		/// <summary>
		/// Has no default, so every subclass must implement it along with DoAction and SanityCheck.
		/// </summary>
		public abstract void ForceFinish();
		#endregion


		#region MonoBehavior lifecycle methods
		/// <summary>
		/// Because of ExecuteInEditMode, Update also runs in the editor outside Play mode, so
		/// overrides must cope with that.
		/// </summary>
		protected virtual void Update(){
		}


		#endregion


	}
}
