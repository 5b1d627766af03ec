/*
 * Subscribes only when the ComicBookScene has no nextScene. When its last scene finishes, it
 * processes the current chapter action, with doneScene ensuring this happens once.
 */
using ComicBook;
using EduUtils.Interface;
using EduUtils.Interface.InterfacePlayList;
using UnityEngine;

public class ComicBookJumper : MonoBehaviour {
	private ComicBookScene scene;
	private bool doneScene;

	void Start () {
		scene = FindObjectOfType<ComicBookScene> ();

		if (string.IsNullOrEmpty (scene.nextScene)) {
			scene.LastSceneFinished += Scene_LastSceneFinished;
		}
	}

	void Scene_LastSceneFinished()
	{
		if (!doneScene) {
			doneScene = true;
			ActionList.currentChapter.ProccessAction (true);
		}
	}
}
