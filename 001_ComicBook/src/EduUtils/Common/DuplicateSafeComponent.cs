namespace EduUtils.Common
{
	using UnityEngine;
	
	/**
	* 
	* Helper base class for creating unity components safe from duplicate problems.
	* Problems that might occur when the component initiation is done in Awake()
	* 
	*/
	public abstract class DuplicateSafeComponent<T> : MonoBehaviour
	{
		/// <summary>
		/// A static field in a generic class exists once per T, so each derived component type
		/// tracks its own master.
		/// </summary>
		private static bool masterInstanceFound		= false;	//Static flag - will be shared with all instances in design.
		private bool thisIsMaster		= false;	//Set only on the instance that became master.

		protected abstract void SafeStart();

		public void Awake(){
			if( DuplicateSafeComponent<T>.masterInstanceFound ){
				Debug.LogError("A " + this.GetType().Name + " has more then 1 instance active.");
				this.enabled = false;
				return;
			} else {
				this.thisIsMaster = true;
				DuplicateSafeComponent<T>.masterInstanceFound = true;
				this.SafeStart();
			}
		}

		/// <summary>
		/// Only the master clears the flag, so destroying a disabled duplicate leaves later
		/// instances still blocked.
		/// </summary>
		public void OnDestroy(){
			if( this.thisIsMaster ){
				Debug.Log("Clearing masterInstanceFound for: " + this.GetType().Name);
				DuplicateSafeComponent<T>.masterInstanceFound = false;
			}
		}
	}
}
