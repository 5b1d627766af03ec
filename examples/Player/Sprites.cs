// Builds the 2D scenes' parts: the orthographic main camera, and pictures placed at screen points
// (GUI coordinates: the centre, from the top left, and the size in pixels), clickable ones with a
// BoxCollider2D, and ObjectSequences of pictures. Art is a blank placeholder named after the picture.
using EduUtils.Visual;
using UnityEngine;

public static class Sprites
{
	const float OrthographicSize = 5f;

	public static Camera MainCamera()
	{
		GameObject go = new GameObject("Main Camera");
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0f, 0f, -10f);
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = OrthographicSize;
		return cam;
	}

	/// <summary>The world point (z = 0) shown at a screen point.</summary>
	public static Vector3 At(float x, float y)
	{
		return Camera.main.ScreenToWorldPoint(new Vector3(x, Screen.height - y, 10f));
	}

	/// <summary>A picture of that size in pixels, as the main camera shows it.</summary>
	public static Sprite Image(string name, float width, float height)
	{
		return Sprite.Create(Scenes.Image(name), new Rect(0f, 0f, width, height), new Vector2(0.5f, 0.5f), Screen.height / (2f * OrthographicSize));
	}

	public static SpriteRenderer Picture(string name, float x, float y, float width, float height, Component parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.position = At(x, y);
		if (parent != null) go.transform.parent = parent.transform;
		SpriteRenderer picture = go.AddComponent<SpriteRenderer>();
		picture.sprite = Image(name, width, height);
		return picture;
	}

	/// <summary>A picture that takes clicks: a BoxCollider2D over it.</summary>
	public static SpriteRenderer Button(string name, float x, float y, float width, float height, Component parent = null)
	{
		SpriteRenderer button = Picture(name, x, y, width, height, parent);
		button.gameObject.AddComponent<BoxCollider2D>().size = button.sprite.bounds.size;
		return button;
	}

	/// <summary>An object taking clicks, with a child picture for each name, at one place.</summary>
	public static GameObject Group(string name, float x, float y, float width, float height, params string[] pictures)
	{
		GameObject go = new GameObject(name);
		go.transform.position = At(x, y);
		go.AddComponent<BoxCollider2D>().size = Image(name, width, height).bounds.size;
		foreach (string picture in pictures) Picture(picture, x, y, width, height, go.transform);
		return go;
	}

	/// <summary>An ObjectSequence taking clicks, with a child picture for each name, at one place.</summary>
	public static ObjectSequence Sequence(string name, float x, float y, float width, float height, params string[] pictures)
	{
		return Group(name, x, y, width, height, pictures).AddComponent<ObjectSequence>();
	}
}
