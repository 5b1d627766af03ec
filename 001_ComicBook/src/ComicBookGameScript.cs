/*
 * Base for the mini-games. die works once per game: it passes NextLevel to GameOutro through its
 * static field and loads the GameOutro scene.
 */
using EduUtils.Interface.Navigation;
using UnityEngine;

public class ComicBookGameScript : MonoBehaviour {
    public string NextLevel;
	protected bool gameIsDead;

	public void die(int status = 1){
		if (gameIsDead) {
			Debug.LogWarning("Cannot call die more than 1 time!!!");
			return;
		}

		gameIsDead = true;

		GameOutro.NextLevel = NextLevel;
		Navigator.getInstance().LoadLevel("GameOutro");
	}
}
