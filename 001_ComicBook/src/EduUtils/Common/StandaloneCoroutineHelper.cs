namespace EduUtils.Common
{
	using UnityEngine;
	using System.Collections;


	/**
	* MonoBehaviour to allow starting Coroutines from non MonoBehaviour.
	* Start a Coroutine from non-monobehaviour with StandaloneCoroutineHelper.StartCoroutine(yourCoroutine, name);
	* Note: Destroying the gameobject when the coroutine finishes.
	*/
	public class StandaloneCoroutineHelper : MonoBehaviour
	{
		//How to handle the gameobject of this monobehaviour after coroutine ends
		public enum DestroyMode
		{
			NONE,
			DELAYED,	//normal destroy
			IMMIDIATE //destroyimmediate
		}


		// Run a coroutine in Standalone objects that can't otherwise run coroutines
		// Example: It can be used in web requests that are executed in a distinct class instance
		public static Coroutine StartCoroutine(IEnumerator coroutine, string name, DestroyMode destroyMode = DestroyMode.DELAYED, bool persistTroughSceneLoad = false )
		{
			// Every call creates its own host object, named after name.
			var o = new GameObject(name);

			if( persistTroughSceneLoad ){
				// Without this, a scene load destroys the host and stops the coroutine.
				DontDestroyOnLoad(o);
			}

			var helper = o.AddComponent<StandaloneCoroutineHelper>();
			return helper.InternalStart(coroutine, destroyMode);
		}

		//Internal start
		private Coroutine InternalStart(IEnumerator coroutine, DestroyMode destroyMode)
		{
			return StartCoroutine(HelperRoutine(coroutine, destroyMode));
		}


		//Coroutine to wrap the coroutine that is being executed. It will attemt to catch any errors from the coroutine.
		private IEnumerator HelperRoutine(IEnumerator coroutine, DestroyMode destroyMode)
		{
			var canMoveNext = true;

			do
			{
				try
				{
					// Stepping by hand lets the wrapper catch exceptions; each step then waits
					// for what the inner coroutine yielded.
					canMoveNext = coroutine.MoveNext();
				}
				catch
				{
					// Destroy the monoberhaviour in case the coroutine throws an exception.
					DoDestroy(destroyMode);
					throw;
				}
				// This also runs after the final step, so the host is destroyed one frame after
				// the coroutine ends.
				yield return canMoveNext ? coroutine.Current : null;
			} while (canMoveNext);
			DoDestroy(destroyMode);
		}

		//Do the actual destroy of helper object
		private void DoDestroy(DestroyMode destroyMode)
		{
			// NONE leaves the host object alive.
			switch (destroyMode)
			{
			case DestroyMode.DELAYED:
				Destroy(gameObject);
				break;
			case DestroyMode.IMMIDIATE:
				DestroyImmediate(gameObject);
				break;
			}
		}
		
	}
}
