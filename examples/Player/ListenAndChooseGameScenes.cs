// Six mini-games where a word is voiced and the child picks the picture showing it (each round a
// word not asked yet; the relisten button replays it): ListenAndChoose "cap5game1", TimeMachine
// "cap3game2" (a time machine under each picture), Farmer "cap3game3", CastleRoom "cap4game2",
// MeryatumFamilyTree "cap2game3" (plain pictures) and ListenAndChooseInteractivityC8G1 "cap8game1"
// (three pictures reshuffled each round from four words). Pictures and clips are blank
// placeholders: picture and word "wordN" go together; the clips have distinct lengths.
using System;
using System.Linq;
using EduUtils.Visual;
using UnityEngine;

public static class ListenAndChooseGameScenes
{
	static readonly string[] words = { "word1", "word2", "word3", "word4" };

	public static void Register()
	{
		Host.RegisterScene("cap5game1", () => Game<ListenAndChooseInteractivityGame>(() => Sequences(4)));
		Host.RegisterScene("cap3game2", () => Game<TimeMachineInteractivityGame>(() => Sequences(4)).TimeMachines = Machines());
		Host.RegisterScene("cap3game3", () => Game<FarmerInteractivityGame>(() => Sequences(4)));
		Host.RegisterScene("cap4game2", () => Game<CastleRoomInteractivityGame>(() => Sequences(4)));
		Host.RegisterScene("cap2game3", () => Game<MeryatumFamilyTree>(() => words.Select((w, i) => Popping(Sprites.Button(w, X(i, 4), 384, 180, 180).gameObject)).ToArray()));
		Host.RegisterScene("cap8game1", () => Game<ListenAndChooseInteractivityC8G1>(() => Sequences(3)));
	}

	/// <summary>The game with its clips, stars, relisten button (idle and pressed looks) and answers.</summary>
	static T Game<T>(Func<object> answers) where T : ComicBookGameScript
	{
		Sprites.MainCamera();
		Sprites.Picture("Background", 512, 384, 1024, 768).sortingOrder = -1;
		T game = new GameObject(typeof(T).Name).AddComponent<T>();
		dynamic fields = game;
		fields.goodFX = Scenes.Clip("good", 1f);
		fields.badFX = Scenes.Clip("bad", 0.5f);
		fields.qClip = Scenes.Clip("question", 1.5f);
		fields.Clips = words.Select((w, i) => Scenes.Clip(w, 0.6f + 0.1f * i)).ToArray();
		fields.starsFX = MiniGames.Stars();
		fields.relistenBtn = Sprites.Group("Relisten", 940, 690, 100, 100, "relisten", "relisten_pressed");
		fields.AnswersSequence = (dynamic)answers();
		return game;
	}

	/// <summary>Pictures in a row, each able to show every word; they pop in from nothing.</summary>
	static ObjectSequence[] Sequences(int count)
	{
		return Enumerable.Range(0, count).Select(i => Popping(Sprites.Sequence("Answer" + (i + 1), X(i, count), 384, 180, 180, words).gameObject).GetComponent<ObjectSequence>()).ToArray();
	}

	/// <summary>A time machine under each of the four pictures, hidden until its picture is found.</summary>
	static Transform[] Machines()
	{
		return Enumerable.Range(0, 4).Select(i => {
			SpriteRenderer machine = Sprites.Picture("Machine" + (i + 1), X(i, 4), 580, 160, 120);
			machine.gameObject.SetActive(false);
			return machine.transform;
		}).ToArray();
	}

	static GameObject Popping(GameObject answer)
	{
		answer.transform.localScale = Vector3.zero;
		return answer;
	}

	static float X(int i, int count) { return 1024f * (i + 0.5f) / count; }
}
