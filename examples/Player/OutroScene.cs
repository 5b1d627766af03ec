// "GameOutro": the picture shown when a mini-game is won; a click goes on (GameOutro).
using UnityEngine;

public static class OutroScene
{
	public static void Build()
	{
		Sprites.MainCamera();
		Sprites.Picture("Outro", 512, 384, 1024, 768);
		new GameObject("GameOutro").AddComponent<GameOutro>();
	}
}
