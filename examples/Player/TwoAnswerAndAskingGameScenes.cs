// The two-answer and asking mini-games, each in the scene its button or the game before it loads.
// The two-answer games (Carnival, Astronaut, Airplane) show two pictures a round, each with the
// three right words A, B, C (the ones voiced) and the three wrong ones D, E, F. The games that ask
// and show (InteractivityCap1Game2, Viking, Dungeon, Pilot, Localization) ask for C (child 2, which
// the game puts on one picture) and show three pictures of the words A to E. Sounds are blank clips
// of distinct lengths; the inspector fields are set by their names, as the editor sets them.
using EduUtils.Visual;
using UnityEngine;

public static class TwoAnswerAndAskingGameScenes
{
	public static void Register()
	{
		Host.RegisterScene("cap1game1", TwoAnswers<CarnivalInteractivityGame>);
		Host.RegisterScene("cap1game2", AskAndShow<InteractivityCap1Game2>);
		Host.RegisterScene("cap1game3", AskAndShow<VikingInteractivityGame>);
		Host.RegisterScene("cap6game1", AskAndShow<DungeonInteractivityGame>);
		Host.RegisterScene("cap8game2", TwoAnswers<AstronautInteractivityGame>);
		Host.RegisterScene("cap9game1", AskAndShow<PilotInteractivityGame>);
		Host.RegisterScene("cap9game2", TwoAnswers<AirplaneInteractivityGame>);
		Host.RegisterScene("cap10game1", AskAndShow<LocalizationInteractivityGame>);
	}

	static void TwoAnswers<T>() where T : ComicBookGameScript
	{
		dynamic game = Game<T>();
		game.Answers = MiniGames.Pictures(2, 300, "A", "B", "C", "D", "E", "F");
		game.Clips = MiniGames.Words("A", "B", "C");
		game.qClip = Scenes.Clip("listen", 1f);
		game.goodFX = Scenes.Clip("good", 0.6f);
		game.badFX = Scenes.Clip("bad", 0.4f);
	}

	static void AskAndShow<T>() where T : ComicBookGameScript
	{
		dynamic game = Game<T>();
		game.ObjSequence = MiniGames.Pictures(3, 250, "A", "B", "C", "D", "E");
		game.Clips = MiniGames.Words("A", "B", "C", "D", "E");
		game.AskClip = Scenes.Clip("where is C", 1f);
		game.GoodFX = Scenes.Clip("good", 0.6f);
		game.BadFX = Scenes.Clip("bad", 0.4f);
	}

	static dynamic Game<T>() where T : ComicBookGameScript
	{
		ParticleSystemCleaner stars = MiniGames.Scene();
		dynamic game = new GameObject(typeof(T).Name).AddComponent<T>();
		game.starsFX = stars;
		return game;
	}
}
