// The mini-games that voice a line-up of pictures (cap2game1, cap7game1, cap3game1, cap4game1) or
// ask words round by round (cap2game2, cap5game2, cap7game2), as the Player sets them up: each
// played to its end through a wrong answer and the right ones, then the replay button's rules.
using System.Collections.Generic;
using System.Linq;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class LineUpAndRoundGameTests
{
	/// <summary>The word or question being voiced, or null.</summary>
	static string Voiced()
	{
		// Only the playing source named VOICE counts. Its clip's name is the word.
		AudibleSound voice = Object.FindObjectsOfType<AudibleSound>().FirstOrDefault(s => s.name == "VOICE" && s.IsPlaying);
		return voice == null ? null : voice.Clip.Clip.name;
	}

	/// <summary>Runs until a picture's word is voiced; the word.</summary>
	static string NextWord()
	{
		// Waits up to 150 frames, skipping question clips. On timeout it returns whatever is
		// voiced then, which may be null or a question.
		for (int i = 0; i < 150 && (Voiced() == null || Voiced().StartsWith("question")); i++) Host.Frame();
		return Voiced();
	}

	/// <summary>
	/// Matches a clip name written in parentheses in Host's description of the world.
	/// </summary>
	static bool Playing(string clip) { return Host.Describe().Contains("(" + clip + ")"); }

	/// <summary>The answer showing that picture.</summary>
	static ObjectSequence Answer(ObjectSequence[] answers, string picture) { return answers.Single(a => a.CurrentChild.name == picture); }

	static SpriteRenderer Shown(ObjectSequence answer) { return answer.CurrentChild.GetComponent<SpriteRenderer>(); }

	/// <summary>Clicks where the object stands on the screen, as a user taps it.</summary>
	static void Click(Component target)
	{
		// WorldToScreenPoint measures y up from the bottom. The flip gives y down from the top, as
		// Host.Click takes it.
		Vector3 p = Camera.main.WorldToScreenPoint(target.transform.position);
		Host.Click(p.x, Screen.height - p.y);
		Host.Run(0.2f);
	}

	/// <summary>
	/// Unity's Vector3 == compares approximately, so small float error still passes.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) { Assert.True(expected == actual, expected + " expected, " + actual + " found"); }

	/// <summary>Once the outro shows, its click loads the next game.</summary>
	static void LeavesFor(string next)
	{
		// Gives the outro scene 0.2 s to load before its button is clicked.
		Host.Run(0.2f);
		Assert.Equal("GameOutro", Host.Scene);
		Game.Click("Outro");
		Assert.Equal(next, Host.Scene);
	}

	/// <summary>A line-up game: a tap before its line-up has played does nothing; after it a wrong
	/// picture shrinks and fades to half, and the right one grows to the centre as the good sound plays.</summary>
	static void PlayLineUp(ObjectSequence[] answers, float lineUp, string wrong, string right)
	{
		ObjectSequence good = Answer(answers, right), bad = Answer(answers, wrong);
		// The right picture clicked before the line-up has ended must not play the good sound.
		Click(good);
		Assert.False(Playing("good"));
		Host.Run(lineUp);
		Click(bad);
		Host.Run(0.5f);
		// A wrong picture fades to alpha 0.5 and shrinks to 0.66. The right one moves to the
		// origin and grows to 1.5.
		Assert.Equal(0.5f, Shown(bad).color.a, 3);
		Near(Vector3.one * 0.66f, bad.transform.localScale);
		Click(good);
		Host.Run(0.4f);
		Near(Vector3.zero, good.transform.position);
		Near(Vector3.one * 1.5f, good.transform.localScale);
		Assert.True(Playing("good"));
	}

	[Fact]
	public void Cap2Game1VoicesItsPicturesInTurnAndTheSunGrowsToTheCentre()
	{
		Game.NewApp("cap2game1");
		ObjectSequence[] answers = Object.FindObjectOfType<InteractivitateCap2Game1>().answers;
		// The question is voiced first, and the first picture's word by 1.2 s, while the second
		// picture is still at alpha 0.
		Assert.Equal("question_sun", Voiced());
		Host.Run(1.2f);
		Assert.Equal(answers[0].CurrentChild.name, Voiced());
		Assert.Equal(0f, Shown(answers[1]).color.a);
		PlayLineUp(answers, 2f, "moon", "sun");
		// After the win, the moon is fully transparent and the scene stays until about 0.3 s
		// later.
		Assert.Equal(0f, Shown(Answer(answers, "moon")).color.a);
		Assert.Equal("cap2game1", Host.Scene);
		Host.Run(0.3f);
		LeavesFor("cap2game2");
	}

	[Fact]
	public void Cap7Game1ShowsThreePicturesAndTheBikeWinsWhileTheOthersVanish()
	{
		Game.NewApp("cap7game1");
		ObjectSequence[] answers = Object.FindObjectOfType<InteractivitateCap7Game1>().answers;
		// Three pictures in any order, so the names are sorted before comparing.
		Assert.Equal(new[] { "bike", "boat", "car" }, answers.Select(a => a.CurrentChild.name).OrderBy(n => n));
		Host.Run(3.5f);
		PlayLineUp(answers, 1f, "car", "bike");
		// Every picture except the bike ends at alpha 0 and scale zero.
		Assert.All(answers.Where(a => a.CurrentChild.name != "bike"), a => { Assert.Equal(0f, Shown(a).color.a); Near(Vector3.zero, a.transform.localScale); });
		Host.Run(0.3f);
		LeavesFor("cap7game2");
	}

	[Fact]
	public void Cap3Game1SlidesItsPicturesInAListenButtonReplaysOneAndTheCheeseEndsAfterTheStars()
	{
		Game.NewApp("cap3game1");
		InteractivitateCap3Game1 game = Object.FindObjectOfType<InteractivitateCap3Game1>();
		Host.Run(1.3f);
		Assert.Equal(game.answers[0].CurrentChild.name, Voiced());
		// The pictures' holders sit at x 0 and x 15, one slid in and one still off to the side.
		Assert.Equal(0f, game.answers[0].transform.parent.position.x);
		Assert.Equal(15f, game.answers[1].transform.parent.position.x);

		Host.Run(3.2f);
		// The listen button replays picture 1's word and shows its pressed skin (index 1), back to
		// 0 within a second.
		Click(game.listenButtons[1]);
		Assert.Equal(game.answers[1].CurrentChild.name, Voiced());
		Assert.Equal(1u, game.listenButtons[1].CurrentChildIndex);
		Host.Run(1f);
		Assert.Equal(0u, game.listenButtons[1].CurrentChildIndex);

		ObjectSequence cheese = Answer(game.answers, "cheese"), bread = Answer(game.answers, "bread");
		Click(bread);
		Host.Run(0.5f);
		// Here a wrong picture is tinted to a quarter grey at half alpha, not only faded.
		Assert.Equal(new Color(0.25f, 0.25f, 0.25f, 0.5f), Shown(bread).color);
		Click(cheese);
		// Choosing the right picture hides every listen button at once.
		Assert.All(game.listenButtons, b => Assert.False(b.gameObject.activeInHierarchy));
		Host.Run(1f);
		Near(Vector3.zero, cheese.transform.position);
		Near(Vector3.one * 1.5f, cheese.transform.localScale);
		Assert.Equal("cap3game1", Host.Scene);
		Host.Run(1.2f);
		LeavesFor("cap3game2");
	}

	[Fact]
	public void Cap4Game1ShowsTheSwordBesideTwoWrongPicturesAndTheSwordEndsAfterTheStars()
	{
		Game.NewApp("cap4game1");
		InteractivitateCap4Game1 game = Object.FindObjectOfType<InteractivitateCap4Game1>();
		int[] shown = game.answers.Select(a => (int)a.CurrentChildIndex).ToArray();
		// Exactly one picture shows the correct index, and two distinct pictures show wrong
		// indexes.
		Assert.Single(shown, i => i == game.correctIndex);
		Assert.Equal(2, shown.Where(i => game.wrongIndexes.Contains(i)).Distinct().Count());
		// All pictures start at scale zero and reach full size within 5 s.
		Assert.All(game.answers, a => Near(Vector3.zero, a.transform.localScale));

		Host.Run(5f);
		Assert.All(game.answers, a => Near(Vector3.one, a.transform.localScale));
		ObjectSequence sword = Answer(game.answers, "sword"), wrong = game.answers.First(a => a != sword);
		Click(wrong);
		Host.Run(0.5f);
		Assert.Equal(0.5f, Shown(wrong).color.a, 3);
		Click(sword);
		Host.Run(0.5f);
		Near(Vector3.zero, sword.transform.position);
		// The sword grows to 2 at the centre while the wrong picture shrinks to zero. The outro
		// follows 1.2–1.6 s later.
		Near(Vector3.one * 2f, sword.transform.localScale);
		Near(Vector3.zero, wrong.transform.localScale);
		Host.Run(1.2f);
		Assert.Equal("cap4game1", Host.Scene);
		Host.Run(0.4f);
		LeavesFor("cap4game2");
	}

	[Fact]
	public void Cap2Game2AsksThreeDifferentAnimalsAndEndsAfterTheThirdThoughOneIsLeft()
	{
		Game.NewApp("cap2game2");
		ObjectSequence[] answers = Object.FindObjectOfType<InteractivitateCap2Game2>().answers;
		List<string> asked = new List<string>();
		for (int round = 0; round < 3; round++) {
			string word = NextWord();
			// Each round's word differs from the earlier ones, and round 0 first takes a wrong
			// click.
			Assert.DoesNotContain(word, asked);
			asked.Add(word);
			Host.Run(1f);
			if (round == 0) {
				ObjectSequence wrong = answers.First(a => a.CurrentChild.name != word);
				Click(wrong);
				Host.Run(0.5f);
				Assert.Equal(0.5f, Shown(wrong).color.a, 3);
			}
			Click(Answer(answers, word));
			Assert.True(Playing("good"));
			Assert.Equal("cap2game2", Host.Scene);
		}
		Host.Run(1f);
		LeavesFor("cap2game3");
	}

	[Fact]
	public void Cap5Game1GrowsItsColoursAsksThreeAndTheReplayButtonRepeatsTheWord()
	{
		Game.NewApp("cap5game2");
		InteractivitateCap5Game1 game = Object.FindObjectOfType<InteractivitateCap5Game1>();
		// The third picture starts below half scale and grows in.
		Assert.True(game.answers[2].transform.localScale.x < 0.5f);
		for (int round = 0; round < 3; round++) {
			string word = NextWord();
			Host.Run(1f);
			if (round == 0) {
				// The replay button repeats the current word and holds its pressed skin for under
				// a second.
				Click(game.listenButton);
				Assert.Equal(word, Voiced());
				Assert.Equal(1u, game.listenButton.CurrentChildIndex);
				Host.Run(1f);
				Assert.Equal(0u, game.listenButton.CurrentChildIndex);
				ObjectSequence wrong = game.answers.First(a => a.CurrentChild.name != word);
				Click(wrong);
				Assert.True(Playing("bad"));
			}
			Click(Answer(game.answers, word));
			Assert.True(Playing("good"));
		}
		Host.Run(1f);
		LeavesFor("Interface");
	}

	[Fact]
	public void Cap7Game2PlaysThreePairsAndVoicesEachRightPicturesWordAfterItsMove()
	{
		Game.NewApp("cap7game2");
		ObjectSequence[] answers = Object.FindObjectOfType<InteractivitateCap7Game2>().answers;
		string[] right = { "castle", "farmer", "king" }, wrong = { "hut", "knight", "baker" };
		Host.Run(1.2f);
		for (int round = 0; round < 3; round++) {
			// Each round shows exactly its right and wrong pair, in either order.
			Assert.Equal(new[] { right[round], wrong[round] }.OrderBy(n => n), answers.Select(a => a.CurrentChild.name).OrderBy(n => n));
			if (round == 0) {
				Click(Answer(answers, wrong[0]));
				Assert.True(Playing("bad"));
				Host.Run(0.5f);
				Assert.Equal(0.5f, Shown(Answer(answers, wrong[0])).color.a, 3);
			}
			Transform picture = Answer(answers, right[round]).CurrentChild.transform;
			// The click goes to the picture's parent. Within 0.5 s the picture reaches the centre,
			// and only then is its word voiced. A further 2.8 s brings the next pair.
			Click(picture.parent);
			Host.Run(0.5f);
			Near(Vector3.zero, picture.position);
			Assert.Equal(right[round], Voiced());
			Host.Run(2.8f);
		}
		LeavesFor("Interface");
	}

	[Fact]
	public void TheReplayButtonWaitsForTheWordAndASecondReplayKeepsItsPressedSkinToItsEnd()
	{
		Game.NewApp("cap2game2");
		InteractivitateCap2Game2 game = Object.FindObjectOfType<InteractivitateCap2Game2>();
		// Before any word, replay voices the question, and a replay during the word leaves the
		// skin unpressed.
		Click(game.listenButton);
		Assert.Equal("question_animals", Voiced());
		string word = NextWord();
		Click(game.listenButton);
		Assert.Equal(0u, game.listenButton.CurrentChildIndex);

		Host.Run(1f);
		float length = game.answersFX.Single(c => c.name == word).length;
		// Counting each Click's 0.2 s, the second replay starts at 0.3 s, and the check comes
		// length − 0.2 s after it: the skin is still pressed. At length + 0.1 s the word is over
		// and the skin is back to 0, so the second replay keeps the skin until its own end.
		Click(game.listenButton);
		Host.Run(0.1f);
		Click(game.listenButton);
		Host.Run(length - 0.4f);
		Assert.Equal(1u, game.listenButton.CurrentChildIndex);
		Assert.Equal(word, Voiced());
		Host.Run(0.3f);
		Assert.Equal(0u, game.listenButton.CurrentChildIndex);
		Assert.Null(Voiced());
		Click(Answer(game.answers, word));
		Assert.True(Playing("good"));
	}
}
