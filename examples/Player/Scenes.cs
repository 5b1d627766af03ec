// Registers the scenes in build order, as the player's build settings list them. A scene whose
// setup is not written yet loads empty.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Host.RegisterScene("menu", MenuScene.Build);
		for (int i = 0; i <= 5; i++) Host.RegisterScene("mission_" + i, MissionScene.Build);
		Host.RegisterScene("Interface", InterfaceScene.Build);
		Host.RegisterScene("GameOutro", OutroScene.Build);
		ComicScenes.Register();
		MiniGameScenes1.Register();
	}

	/// <summary>A blank placeholder sound (the game's sound files are not in the repository).</summary>
	public static AudioClip Clip(string name, float seconds = 0.2f)
	{
		return AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
	}

	/// <summary>A blank placeholder image (the art is not in the repository).</summary>
	public static Texture2D Image(string name)
	{
		Texture2D t = new Texture2D(64, 64);
		t.name = name;
		return t;
	}
}
