// Rules under the menu jobs: the new-game form's checks, the message box and the randomizer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ALVITIA.Apex.ColdGUI;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the menu's new-game form and message box through Game and Host, and calls Randomizer
/// directly. The scene tests need Game.NewMenu first so the menu objects exist, while the
/// Randomizer tests build their own instances and need no scene. Each test checks what the call
/// returns, what is drawn, or which arrows are shown.
/// </summary>
public class MenuRulesTests
{
	[Fact]
	public void NewGameStopsOnAnEmptyOrBlankFieldAndShowsOnlyItsArrow()
	{
		Game.NewMenu();
		Game.Click("New game");
		Host.Run(2f);
		Game.ClickAt(Game.Drawn("Name"), 2f);
		Host.Type("Ada"); Host.Run(0.2f);
		Game.ClickAt(Game.Drawn("Nickname"), 2f);
		Host.Type(" "); Host.Run(0.2f);
		Game.Click("Start");

		// The scene staying menu shows Start was refused. The arrows tell which field failed: a
		// nickname of only a space counts as empty, the filled name does not.
		Assert.Equal("menu", Host.Scene);
		Assert.False(Game.Find<GUIImage>("NameArrow").Visible);
		Assert.True(Game.Find<GUIImage>("NickArrow").Visible);
	}

	[Fact]
	public void MessageBoxCountsDownAndReportsEachAnswer()
	{
		Game.NewMenu();
		List<int> results = new List<int>();
		// Every answer the box reports is appended, so the list keeps the order in which the boxes
		// closed.
		MsgBox.instance.MsgboxListeners += results.Add;

		MsgBox.instance.showMsgBox(MsgBox.MsgboxButtons.OK_ONLY, "Saved");
		Host.Run(0.1f);
		Assert.False(Game.Shows("New game"));
		Assert.False(Game.Shows("Yes"));
		Game.Click("OK");
		Assert.True(Game.Shows("New game"));

		MsgBox.instance.showMsgBox(MsgBox.MsgboxButtons.YES_NO, "Sure?");
		Host.Run(0.1f);
		Game.Click("No");
		// This box gets a count of 3, and &c in its text shows the seconds left. After 1.1 s it
		// reads 2, and 2 s later the box has closed by itself.
		MsgBox.instance.showMsgBox(MsgBox.MsgboxButtons.YES_NO, "Back in &c s", 3);
		Host.Run(1.1f);
		Assert.True(Game.Shows("Back in 2 s"));
		Host.Run(2f);

		// OK reported 2, No reported 0, and the box that ran out also reported 0, the same as No.
		Assert.Equal(new[] { 2, 0, 0 }, results);
		Assert.False(Game.Shows("Yes"));
	}

	[Fact]
	public void RandomizerDrawsEachNumberOnceThenFails()
	{
		Randomizer r = new Randomizer(3, 7);
		List<int> drawn = Enumerable.Range(0, 5).Select(i => r.getRandom()).ToList();
		// Five draws from 3..7 give each number once, in any order. A sixth draw throws until
		// reset allows drawing again.
		Assert.Equal(new[] { 3, 4, 5, 6, 7 }, drawn.OrderBy(n => n));
		Assert.Throws<Exception>(() => r.getRandom());
		r.reset();
		Assert.InRange(r.getRandom(), 3, 7);

		Randomizer pair = new Randomizer(1, 2);
		int first = pair.getSemi();
		Assert.NotEqual(first, pair.getSemi());
	}

	[Theory]
	[InlineData(3.5f, 2, 350)]
	[InlineData(3.14159f, 2, 314)]
	[InlineData(4f, 1, 40)]
	public void NormalizeFloatMovesTheDecimalPoint(float value, int decimals, int expected)
	{
		// The value is scaled by ten to the power decimals: 3.5 with 2 gives 350, and 4 with 1
		// gives 40.
		Assert.Equal(expected, Randomizer.normalizeFloat(value, decimals));
		// Where the decimal separator is a comma, too.
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE writes 3,5 for 3.5, so this catches any parse of culture-formatted text. finally
		// restores the old culture so later tests keep it.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try { Assert.Equal(expected, Randomizer.normalizeFloat(value, decimals)); }
		finally { CultureInfo.CurrentCulture = culture; }
	}
}
