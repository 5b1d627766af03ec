/*
 * On click, loads the Interface scene. It does this only while the Navigator has no scene load
 * pending, so repeated clicks start a single load.
 */
using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Interface.Navigation;
using UnityEngine;

public class ComicBookCloseButton : InterfaceButton {

	void Start () {
		gameObject.GetOrAddComponent<MouseEventSystem> ().MouseEvent += doClose;
	}

	void doClose(GameObject target, MouseEventType type){
		if (type == MouseEventType.CLICK) {
			if (Navigator.getInstance ().sceneToLoad == "") {
				Navigator.getInstance ().LoadLevel ("Interface");
			}
		}
	}
}
