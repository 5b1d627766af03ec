namespace EduUtils.Interface.Navigation
{
	using UnityEngine;

	/// <summary>
	/// Loads the app's scenes and tells whether a load is under way; it lives across scene loads.
	/// </summary>
	public class Navigator : MonoBehaviour
	{
		static Navigator instance;

		/// <summary>The scene being loaded; "" when no load is pending.</summary>
		public string sceneToLoad = "";

		public static Navigator getInstance()
		{
			if (instance == null) {
				instance = new GameObject("Navigator").AddComponent<Navigator>();
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}

		public void LoadLevel(string name)
		{
			sceneToLoad = name;
			Application.LoadLevel(name);
		}

		void OnLevelWasLoaded(int level)
		{
			sceneToLoad = "";
		}
	}
}
