/*
 * Makes a game button load the scene named after its object when the game is owned or the button
 * is one of the free chapter-1 games. Otherwise it grays the button out, turns on mouse-move
 * capture and opens the buy box on click.
 */
using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Interface.Navigation;
using UnityEngine;

public class GameButton : MonoBehaviour {
	MouseEventSystem mouseEventSystem;

	void Start () {
		// cap1game1 to cap1game3 are always playable.
		if (MainInterface.ownsGame || gameObject.name == "cap1game1" || gameObject.name == "cap1game2" || gameObject.name == "cap1game3") {
			gameObject.GetOrAddComponent<MouseEventSystem> ().MouseEvent += doGameClick;
		} else {
			gameObject.GetOrAddComponent<_2dxFX_GrayScale> ();

			mouseEventSystem = gameObject.GetOrAddComponent<MouseEventSystem> ();

			MouseEventProccessor.Instance.captureMouseMouveEvents = true;

			mouseEventSystem.MouseEvent += showBuyBox;
		}
	}

	void showBuyBox (GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.CLICK) {
			FindObjectOfType<MainInterface> ().showBuyBox (target, type);
		}
	}

	void doGameClick(GameObject target, MouseEventType type){
		if (type == MouseEventType.CLICK) {
			if (Navigator.getInstance ().sceneToLoad == "") {
				// The object's name is used directly as the scene name.
				Navigator.getInstance ().LoadLevel (gameObject.name);
			}
		}
	}
}
