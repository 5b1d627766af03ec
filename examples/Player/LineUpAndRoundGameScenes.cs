// The mini-games that voice a line-up of pictures or ask their words round by round: cap2game1
// (InteractivitateCap2Game1), cap2game2 (InteractivitateCap2Game2), cap3game1 (InteractivitateCap3Game1),
// cap4game1 (InteractivitateCap4Game1), cap5game2 (InteractivitateCap5Game1), cap7game1
// (InteractivitateCap7Game1), cap7game2 (InteractivitateCap7Game2). Each answer is an ObjectSequence
// of the pictures it may show, clickable where it stands; the voices are the question, then the
// word of each picture (answersFX[0], answersFX[picture + 1]). Art and sound are blank placeholders,
// the clips of distinct lengths.
using EduUtils.Visual;
using UnityEngine;

public static class LineUpAndRoundGameScenes
{
	public static void Register()
	{
		Host.RegisterScene("cap2game1", Cap2Game1);
		Host.RegisterScene("cap2game2", Cap2Game2);
		Host.RegisterScene("cap3game1", Cap3Game1);
		Host.RegisterScene("cap4game1", Cap4Game1);
		Host.RegisterScene("cap5game2", Cap5Game1);
		Host.RegisterScene("cap7game1", Cap7Game1);
		Host.RegisterScene("cap7game2", Cap7Game2);
	}

	/// <summary>Two pictures fade in as they are voiced; the sun is right.</summary>
	static void Cap2Game1()
	{
		string[] pictures = { "sun", "moon" };
		InteractivitateCap2Game1 game = Game<InteractivitateCap2Game1>("question_sun", pictures);
		game.answers = Answers(2, pictures, 384, 0f);
		game.correctIndexes = new[] { 0 };
	}

	/// <summary>Three pictures fade in as they are voiced; the bike is right.</summary>
	static void Cap7Game1()
	{
		string[] pictures = { "car", "bike", "boat" };
		InteractivitateCap7Game1 game = Game<InteractivitateCap7Game1>("question_bike", pictures);
		game.answers = Answers(3, pictures, 384, 0f);
		game.correctIndexes = 1;
	}

	/// <summary>Three pictures slide in from the right, each on its slot with a listen button under
	/// it; the cheese is right.</summary>
	static void Cap3Game1()
	{
		string[] pictures = { "bread", "milk", "cheese" };
		InteractivitateCap3Game1 game = Game<InteractivitateCap3Game1>("question_cheese", pictures);
		game.answers = Answers(3, pictures, 330, 1f);
		game.listenButtons = new ObjectSequence[3];
		for (int i = 0; i < 3; i++) {
			Transform slot = new GameObject("Slot" + (i + 1)).transform;
			game.answers[i].transform.parent = slot;
			game.listenButtons[i] = Sprites.Sequence("ListenButton" + (i + 1), X(i, 3), 530, 80, 80, "Listen" + (i + 1), "Listen" + (i + 1) + "Playing");
			game.listenButtons[i].transform.parent = slot;
			slot.position = new Vector3(15f, 0f, 0f);
		}
		game.correctIndex = 2;
		game.starFX = MiniGames.Stars();
	}

	/// <summary>Three of five pictures grow in as they are voiced: the sword and two others; the
	/// sword is right.</summary>
	static void Cap4Game1()
	{
		string[] pictures = { "sword", "shield", "helmet", "bow", "spear" };
		InteractivitateCap4Game1 game = Game<InteractivitateCap4Game1>("question_sword", pictures);
		game.answers = Answers(3, pictures, 384, 1f);
		foreach (ObjectSequence answer in game.answers) answer.transform.localScale = Vector3.zero;
		game.correctIndex = 0;
		game.wrongIndexes = new[] { 1, 2, 3, 4 };
		game.starFX = MiniGames.Stars();
	}

	/// <summary>Four animals; three rounds each voice one of them; a replay button.</summary>
	static void Cap2Game2()
	{
		string[] pictures = { "cat", "dog", "horse", "cow" };
		InteractivitateCap2Game2 game = Game<InteractivitateCap2Game2>("question_animals", pictures);
		game.answers = Answers(4, pictures, 384, 1f);
		game.listenButton = ListenButton();
		game.toAsk = 3;
	}

	/// <summary>Three colours grow in; three rounds each voice one of them; a replay button.</summary>
	static void Cap5Game1()
	{
		string[] pictures = { "red", "green", "blue" };
		InteractivitateCap5Game1 game = Game<InteractivitateCap5Game1>("question_colours", pictures);
		game.answers = Answers(3, pictures, 384, 1f);
		foreach (ObjectSequence answer in game.answers) answer.transform.localScale = Vector3.zero;
		game.listenButton = ListenButton();
		game.toAsk = 3;
	}

	/// <summary>Three rounds of two pictures (castle or hut, knight or farmer, king or baker); the
	/// castle, the farmer and the king are right, and each round's word is voiced after its pick.</summary>
	static void Cap7Game2()
	{
		string[] pictures = { "castle", "hut", "knight", "farmer", "king", "baker" };
		InteractivitateCap7Game2 game = Game<InteractivitateCap7Game2>("question_castle", new[] { "castle", "farmer", "king" });
		game.answers = Answers(2, pictures, 384, 0f);
		game.correctIndexes = new[] { 0, 3, 4 };
		game.toAsk = 3;
	}

	/// <summary>The game on its object, with the fields every one of these games has: the voices
	/// (the question, then one clip a word), the good and bad sounds and the pauses.</summary>
	static T Game<T>(string question, string[] words) where T : ComicBookGameScript
	{
		Sprites.MainCamera();
		T game = new GameObject(typeof(T).Name).AddComponent<T>();
		AudioClip[] voices = new AudioClip[words.Length + 1];
		voices[0] = Scenes.Clip(question, 1f);
		for (int i = 0; i < words.Length; i++) voices[i + 1] = Scenes.Clip(words[i], 0.5f + 0.1f * i);
		dynamic fields = game;
		fields.answersFX = voices;
		fields.goodFX = Scenes.Clip("good", 0.8f);
		fields.badFX = Scenes.Clip("bad", 0.3f);
		fields.timeBetweenSounds = 0.3f;
		fields.timeToShowAnswer = 0.5f;
		return game;
	}

	/// <summary>count answers in a row at height y, each able to show every picture, the pictures at
	/// that opacity (0 where the game fades them in).</summary>
	static ObjectSequence[] Answers(int count, string[] pictures, float y, float alpha)
	{
		ObjectSequence[] answers = new ObjectSequence[count];
		for (int i = 0; i < count; i++) {
			answers[i] = Sprites.Sequence("Answer" + (i + 1), X(i, count), y, 200, 200, pictures);
			foreach (GameObject picture in answers[i].children) picture.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha);
		}
		return answers;
	}

	/// <summary>The replay button, showing its pressed skin while the word replays.</summary>
	static ObjectSequence ListenButton()
	{
		return Sprites.Sequence("ListenButton", 512, 650, 100, 100, "Listen", "ListenPressed");
	}

	static float X(int i, int count) { return 1024f * (i + 1) / (count + 1); }
}
