/*
 * Returns from a game to the Interface scene on click. Clicks are ignored while another scene load
 * is already pending in the Navigator.
 */
using EduUtils.Events;
using EduUtils.Interface.Navigation;
using UnityEngine;

public class ComicBookGameCloseButton : MonoBehaviour {

	void Start () {
		gameObject.GetOrAddComponent<MouseEventSystem> ().MouseEvent += handleCloseGame;
	}

	void handleCloseGame(GameObject target, MouseEventType type){
		if (type == MouseEventType.CLICK) {
			if (Navigator.getInstance ().sceneToLoad == "") {
				Navigator.getInstance ().LoadLevel ("Interface");
			}
		}
	}
}
