/*
 * Makes a chapter button either open its chapter or, when the game is not owned and the button is
 * not a free one, gray itself out and open the buy box on click.
 */
using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Interface.Navigation;
using UnityEngine;

public class ComicBookButton : MonoBehaviour {
	private MouseEventSystem mouseEventSystem;
	public bool isNumeric = true;

	void Start(){
		// cap1 and Intro stay unlocked whatever the ownership.
		if (MainInterface.ownsGame || gameObject.name == "cap1" || gameObject.name == "Intro") {
			gameObject.GetOrAddComponent<MouseEventSystem> ().MouseEvent += doComicBookClick;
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

	void doComicBookClick(GameObject target, MouseEventType type){
		if (type == MouseEventType.CLICK) {
			if (Navigator.getInstance ().sceneToLoad == "") {
				if (isNumeric) {
					int result = -1;
					bool fail = false;
					int i = 1;

					// Grows the numeric suffix while it still parses. For "cap12", "2" and "12"
					// parse but "p12" fails, so i ends at 3 and the last 2 characters give 12,
					// which is chapter index 11.
					while (!fail) {
						fail = !int.TryParse (gameObject.name.Substring (gameObject.name.Length - i), out result);

						if (!fail) {
							i ++;
						}
					}

					result = int.Parse (gameObject.name.Substring (gameObject.name.Length - (i - 1)));

					EduUtils.Interface.InterfacePlayList.ActionList.currentChapterIndex = result - 1;
					EduUtils.Interface.InterfacePlayList.ActionList.currentChapter.ProccessAction ();
				} else {
					// Appends the digit 1 to the name, so "Intro" loads "Intro1".
					Navigator.getInstance ().LoadLevel (gameObject.name + 1);
				}
			}
		}
	}
}
