// The listen-and-choose mini-games as the Player sets them up: each round a word not asked yet is
// voiced, the picture showing it freezes with stars and the next round follows; a wrong picture
// greys out until the next round; after every word the game leaves through GameOutro.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ListenAndChooseGameTests
{
	/// <summary>Lets the game run until a word is voiced; its name, or null once the game has ended.</summary>
	static string Voiced()
	{
		for (float t = 0; t < 10f && Host.Scene != "GameOutro"; t += 0.1f) {
			Match word = Regex.Match(Host.Describe(), @"VOICE \((\w+)\)");
			if (word.Success) return word.Groups[1].Value;
			Host.Run(0.1f);
		}
		return null;
	}

	static bool Playing(string clip) { return Host.Describe().Contains("(" + clip + ")"); }

	/// <summary>Plays the loaded game to its end: each round it listens to the word, clicks once
	/// (in the first round) a picture showing another word, then the picture showing the word.
	/// round gets the right and the wrong picture after the clicks. Gives the words asked.</summary>
	static List<string> PlayToTheEnd(Action<GameObject, GameObject> round = null)
	{
		List<string> asked = new List<string>();
		GameObject missed = null;
		for (string word = Voiced(); word != null; word = Voiced()) {
			Assert.DoesNotContain(word, asked);
			asked.Add(word);
			if (missed != null) Assert.Null(missed.GetComponent<_2dxFX_AL_GrayScale>());
			Host.Run(1f);
			Assert.Single(Host.Screen, d => d.Text == word);
			GameObject wrong = null;
			if (asked.Count == 1) {
				string other = Host.Screen.First(d => d.Text.StartsWith("word") && d.Text != word).Text;
				Game.Click(other);
				wrong = missed = GameObject.Find(other);
				Assert.NotNull(wrong.GetComponent<_2dxFX_AL_GrayScale>());
				Assert.True(Playing("bad"));
			}
			Game.Click(word);
			GameObject right = GameObject.Find(word);
			Assert.NotNull(right.GetComponent<_2dxFX_AL_Frozen>());
			Assert.True(Game.Shows("Stars(Clone)"));
			Assert.True(Playing("good"));
			if (round != null) round(right, wrong);
		}
		Assert.Equal("GameOutro", Host.Scene);
		return asked;
	}

	/// <summary>Plays the game in that scene to its end after each of the four words, then leaves the outro.</summary>
	static void PlayAllFourWords(string scene, string next, Action<GameObject, GameObject> round = null)
	{
		Game.NewApp(scene);
		Assert.Equal(4, PlayToTheEnd(round).Count);
		Host.Run(0.5f);
		Game.Click("Outro");
		Assert.Equal(next, Host.Scene);
	}

	[Fact]
	public void ListenAndChooseEndsAfterEveryWordOnTheChaptersNextGame()
	{
		PlayAllFourWords("cap5game1", "cap5game2");
	}

	[Fact]
	public void CastleRoomEndsAfterEveryWordOnTheInterface()
	{
		PlayAllFourWords("cap4game2", "Interface");
	}

	[Fact]
	public void FarmerEndsAfterEveryWordOnTheInterface()
	{
		PlayAllFourWords("cap3game3", "Interface");
	}

	[Fact]
	public void MeryatumFamilyTreeEndsAfterEveryMemberOnTheInterface()
	{
		PlayAllFourWords("cap2game3", "Interface");
	}

	[Fact]
	public void TimeMachineShowsTheMachineOfARightPictureAndGreysThatOfAWrongOne()
	{
		PlayAllFourWords("cap3game2", "cap3game3", (right, wrong) => {
			Transform[] machines = UnityEngine.Object.FindObjectOfType<TimeMachineInteractivityGame>().TimeMachines;
			Func<GameObject, GameObject> machineOf = picture => machines[int.Parse(picture.transform.parent.name.Substring(6)) - 1].gameObject;
			Assert.True(machineOf(right).activeInHierarchy);
			Assert.NotNull(machineOf(right).GetComponent<_2dxFX_AL_Frozen>());
			if (wrong != null) Assert.NotNull(machineOf(wrong).GetComponent<_2dxFX_AL_GrayScale>());
		});
	}

	[Fact]
	public void ListenAndChooseC8G1ReshufflesThePicturesBehindAFadeEachRound()
	{
		PlayAllFourWords("cap8game1", "cap8game2", (right, wrong) => {
			Host.Run(1.6f);
			Assert.True(Host.Scene == "GameOutro" || Game.Shows("black"));
		});
	}

	[Fact]
	public void RelistenReplaysTheWordButDoesNotRestartItWhilePlaying()
	{
		Game.NewApp("cap3game3");
		string word = Voiced();
		AudioSource playing = UnityEngine.Object.FindObjectsOfType<AudioSource>().Single(s => s.isPlaying);
		Host.Run(0.2f);
		Game.Click("relisten");
		Assert.True(Game.Shows("relisten_pressed"));
		Assert.Same(playing, UnityEngine.Object.FindObjectsOfType<AudioSource>().Single(s => s.isPlaying));
		Host.Run(1f);
		Assert.False(Playing(word));
		Assert.True(Game.Shows("relisten"));

		Game.Click("relisten");
		Assert.True(Playing(word));
	}
}
