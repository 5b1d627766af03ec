// Stand-in for Unity's SceneManager (UnityEngine.SceneManagement): loads a scene by name at the end of
// the frame, as Application.LoadLevel does.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { World.pendingLoad = sceneName; }
	}
}
