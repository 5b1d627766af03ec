// The comic app's start, "Interface": the intro and chapter buttons (Intro, cap1 ... cap10), the
// mini-game buttons (capNgameM), the Eduke button, the buy box (hidden until a locked item is
// clicked) and the first run's intro loader. Pictures are blank placeholders at screen points.
using EduUtils.Interface;
using UnityEngine;

public static class InterfaceScene
{
	/// <summary>How many mini-games each chapter has.</summary>
	static readonly int[] games = { 3, 3, 3, 2, 2, 2, 2, 2, 2, 2 };

	public static void Build()
	{
		Sprites.MainCamera();
		Sprites.Picture("Background", 512, 384, 1024, 768);
		MainInterface main = new GameObject("MainInterface").AddComponent<MainInterface>();
		new GameObject("IntroLoader").AddComponent<CustomIntroLoader>();

		Sprites.Button("Intro", 62, 100, 80, 60).gameObject.AddComponent<ComicBookButton>().isNumeric = false;
		for (int i = 1; i <= 10; i++) {
			Sprites.Button("cap" + i, 62 + 90 * i, 100, 80, 60).gameObject.AddComponent<ComicBookButton>();
			for (int g = 1; g <= games[i - 1]; g++) {
				Sprites.Button("cap" + i + "game" + g, 62 + 90 * i, 160 + 70 * g, 80, 60).gameObject.AddComponent<GameButton>();
			}
		}
		SpriteRenderer eduke = Sprites.Button("Eduke", 512, 640, 200, 80);
		eduke.gameObject.AddComponent<EdukeButton>().edukeRenderer = eduke;

		SpriteRenderer buyBox = Sprites.Picture("BuyBox", 512, 400, 400, 250);
		buyBox.sortingOrder = 10;
		buyBox.gameObject.SetActive(false);
		main.buyBox = buyBox.gameObject;
	}
}
