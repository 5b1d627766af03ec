/*
 * Waits on the outro screen for a left or right mouse press. It then loads the level die stored in
 * the static NextLevel, or Interface when that is null or empty.
 */
using EduUtils;
using EduUtils.Interface.Navigation;
using UnityEngine;

public class GameOutro : MonoBehaviour {
    public static string NextLevel;

	void Update () {
		if (Input.GetMouseButtonDown (1) || Input.GetMouseButtonDown(0)) {
			if (Navigator.getInstance ().sceneToLoad == "") {
                if (string.IsNullOrEmpty(NextLevel))
                    Navigator.getInstance().LoadLevel("Interface");
                else
                    Navigator.getInstance().LoadLevel(NextLevel);
			}
		}
	}
}
