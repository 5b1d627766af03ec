// The two-answer and asking mini-games, as the Player sets them up. The two-answer games (Carnival,
// Astronaut, Airplane) voice a right word a round, from the first half of the pictures' children,
// beside a wrong picture from the second half; the asking games (InteractivityCap1Game2, Viking,
// Dungeon, Pilot, Localization) ask for C and take the picture showing it. Each ends on GameOutro,
// whose click loads the game's next level.
using System.Collections.Generic;
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class TwoAnswerAndAskingGameTests
{
	static bool Playing(string clip) { return Host.Describe().Contains("(" + clip + ")"); }

	static ObjectSequence[] Pictures(int count)
	{
		return Enumerable.Range(1, count).Select(i => Game.Find<ObjectSequence>("Picture" + i)).ToArray();
	}

	/// <summary>The word (a one-letter clip) being voiced, or null.</summary>
	static string Voiced()
	{
		AudioSource voice = Object.FindObjectsOfType<AudioSource>().FirstOrDefault(s => s.name == "VOICE" && s.isPlaying && s.clip.name.Length == 1);
		return voice != null ? voice.clip.name : null;
	}

	static void Blocked(ObjectSequence picture)
	{
		Assert.True(Playing("bad"));
		Assert.NotNull(picture.CurrentChild.GetComponent<_2dxFX_AL_GrayScale>());
		Assert.False(picture.GetComponent<BoxCollider2D>().enabled);
	}

	[Theory]
	[InlineData("cap1game1", "Interface")]
	[InlineData("cap8game2", "cap9game1")]
	[InlineData("cap9game2", "Interface")]
	public void ATwoAnswerGameVoicesEachRightWordOnceAndEndsAfterTheLast(string scene, string next)
	{
		Game.NewApp(scene);
		ObjectSequence[] pictures = Pictures(2);
		List<string> voiced = new List<string>(), wrong = new List<string>();
		for (int round = 0; round < 3; round++) {
			for (int i = 0; i < 150 && Voiced() == null; i++) Host.Frame();
			string word = Voiced();
			ObjectSequence right = pictures.Single(p => p.CurrentChild.name == word), other = pictures.Single(p => p != right);
			voiced.Add(word);
			wrong.Add(other.CurrentChild.name);
			Host.Run(0.6f);
			if (round == 0) {
				Game.Click(other.CurrentChild.name);
				Blocked(other);
			}
			Game.Click(word);
			Assert.True(Playing("good"));
			Assert.True(Game.Shows("Stars(Clone)"));
			if (round == 0) {
				Host.Run(1.1f);
				Assert.Equal(Vector3.zero, right.transform.position);
				Assert.Equal(0f, other.CurrentChild.GetComponent<SpriteRenderer>().color.a);
			}
		}
		Assert.Equal(new[] { "A", "B", "C" }, voiced.OrderBy(w => w));
		Assert.Equal(new[] { "D", "E", "F" }, wrong.OrderBy(w => w));
		Host.Run(1f);
		Assert.Equal("GameOutro", Host.Scene);
		Game.Click("Outro");
		Assert.Equal(next, Host.Scene);
	}

	[Theory]
	[InlineData("cap1game2", "cap1game3")]
	[InlineData("cap1game3", "Interface")]
	[InlineData("cap6game1", "cap6game2")]
	[InlineData("cap9game1", "cap9game2")]
	[InlineData("cap10game1", "cap10game2")]
	public void AnAskingGameVoicesEachPictureAndTakesTheOneShowingTheAskedWord(string scene, string next)
	{
		ObjectSequence[] pictures = null;
		List<string> voiced = null;
		// A is wrong in each game (Pilot once took it) and shown about one time in two: load again until it is.
		for (int tries = 0; tries < 10 && (pictures == null || !pictures.Any(p => p.CurrentChild.name == "A")); tries++) {
			Game.NewApp(scene);
			Assert.True(Playing("where is C"));
			pictures = Pictures(3);
			dynamic game = Object.FindObjectOfType<ComicBookGameScript>();
			voiced = new List<string>();
			for (int i = 0; i < 400 && !game.canClick; i++) {
				Host.Frame();
				string word = Voiced();
				if (word != null && !voiced.Contains(word)) voiced.Add(word);
			}
		}
		Assert.Equal(pictures.Select(p => p.CurrentChild.name), voiced);
		Assert.All(pictures, p => Assert.Equal(Vector3.one, p.transform.localScale));

		ObjectSequence right = pictures.Single(p => p.CurrentChild.name == "C"), wrong = pictures.First(p => p.CurrentChild.name == "A");
		Game.Click(wrong.CurrentChild.name);
		Blocked(wrong);
		Game.Click("C");
		Assert.True(Playing("good"));
		Assert.All(pictures.Where(p => p != right), p => Assert.False(p.gameObject.activeInHierarchy));
		Host.Run(0.5f);
		Assert.Equal(Vector3.zero, right.transform.position);
		Assert.True(Game.Shows("Stars(Clone)"));
		Host.Run(1f);
		Assert.Equal("GameOutro", Host.Scene);
		Game.Click("Outro");
		Assert.Equal(next, Host.Scene);
	}

	[Fact]
	public void AnAskingGameCanPutTheAskedWordOnTheLastPicture()
	{
		Game.NewHome();
		foreach (string scene in new[] { "cap1game2", "cap1game3", "cap6game1", "cap9game1", "cap10game1" }) {
			bool last = false;
			for (int n = 0; n < 30 && !last; n++) {
				Game.Load(scene);
				ObjectSequence[] pictures = Pictures(3);
				for (int i = 0; i < 100 && pictures.All(p => p.CurrentChildIndex != 2); i++) Host.Frame();
				last = pictures[2].CurrentChildIndex == 2;
			}
			Assert.True(last, scene);
		}
	}
}
