// Registers the scenes in build order, as the player's build settings list them. A scene whose
// setup is not written yet loads empty.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Host.RegisterScene("menu", MenuScene.Build);
		Host.RegisterScene("mission_0", Mission0Scene.Build);
		Host.RegisterScene("mission_1", Mission1Scene.Build);
		Host.RegisterScene("mission_2", Mission2Scene.Build);
		Host.RegisterScene("mission_3", Mission3Scene.Build);
		Host.RegisterScene("mission_4", Mission4Scene.Build);
		Host.RegisterScene("mission_5", Mission5Scene.Build);
		Host.RegisterScene("Interface", InterfaceScene.Build);
		Host.RegisterScene("GameOutro", OutroScene.Build);
		ComicScenes.Register();
		TwoAnswerAndAskingGameScenes.Register();
		ListenAndChooseGameScenes.Register();
		LineUpAndRoundGameScenes.Register();
	}

	/// <summary>A blank placeholder sound (the game's sound files are not in the repository).</summary>
	public static AudioClip Clip(string name, float seconds = 0.2f)
	{
		return AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
	}

	/// <summary>Gives every sound of a store (effects, a mission's voices) a blank clip named after it.</summary>
	public static void Clips(Component store, float seconds)
	{
		foreach (FieldInfo f in store.GetType().GetFields()) if (f.FieldType == typeof(AudioClip)) f.SetValue(store, Clip(f.Name, seconds));
	}

	/// <summary>An object with those components under parent.</summary>
	public static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject child = new GameObject(name, components);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>Takes an object out of the scene as a prefab that the scripts copy.</summary>
	public static Transform Prefab(GameObject go)
	{
		Host.Prefab(go);
		return go.transform;
	}

	/// <summary>A blank placeholder image (the art is not in the repository).</summary>
	public static Texture2D Image(string name)
	{
		Texture2D t = new Texture2D(64, 64);
		t.name = name;
		return t;
	}
}
