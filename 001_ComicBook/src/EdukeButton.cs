/*
 * Enables the button only in the full version. A click starts eduke_final.exe from the eduke
 * folder in the parent of the data folder, with a fixed argument, and then quits the application.
 */
using System.Diagnostics;
using System.IO;
using EduUtils.Data;
using EduUtils.Events;
using EduUtils.Interface;
using UnityEngine;

public class EdukeButton : InterfaceButton {
	public SpriteRenderer edukeRenderer;

	void Start () {
		if (SettingsFactory.Settings.OwnsFullVersion) {
			edukeRenderer.color = new Color (1, 1, 1, 1);
			gameObject.GetOrAddComponent<MouseEventSystem> ().MouseEvent += doClick;
		} else {
			// Half alpha marks the button as locked, and no click handler is attached.
			edukeRenderer.color = new Color (1, 1, 1, 0.5f);
		}
	}

	void doClick(GameObject target, MouseEventType type){
		if (type == MouseEventType.CLICK) {
			Process.Start (new ProcessStartInfo (new DirectoryInfo (Application.dataPath + "/../").FullName + "\\eduke\\eduke_final.exe") {
				Arguments = "dslut"
			});

			Application.Quit ();
		}
	}
}
