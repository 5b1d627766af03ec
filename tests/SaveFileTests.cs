// The save files and the slot rules the menus rest on.
using System;
using UnityEngine;
using Xunit;

public class SaveFileTests
{
	/// <summary>
	/// Runs before each fact: a fresh world without echo and a new home, so no save slots are in
	/// use yet.
	/// </summary>
	public SaveFileTests()
	{
		Host.Reset();
		Host.Echo = false;
		Game.NewHome();
	}

	[Fact]
	public void TypedFlagsSurviveWriteAndReadAndAreCheckedByType()
	{
		SaveFile file = new SaveFile("flags", true);
		file.addFlag("on", true);
		file.addFlag("count", 2.5f);
		file.addFlag("who", "Ada <&> Ace");
		file.addFlag("where", new Vector3(1, -2, 3.5f));
		file.write();
		// setFlag replaces a value already written, so reading back gives 7 and not 2.5.
		file.setFlag("count", 7f);
		file.write();

		SaveFile read = new SaveFile("flags", false);
		Assert.True(read.getValueAsBoolean("on"));
		Assert.Equal(7f, read.getValueAsFloat("count"));
		Assert.Equal("Ada <&> Ace", read.getValueAsText("who"));
		Assert.Equal(new Vector3(1, -2, 3.5f), read.getValueAsVector3("where"));
		// The name never appears as plain text in the written file.
		Assert.DoesNotContain("Ada", System.IO.File.ReadAllText(System.IO.Path.Combine(Game.Saves, "flags.sav")));
		// Reading a flag as the wrong type, reading or setting a missing flag, and opening a save
		// that does not exist all throw.
		Assert.Throws<Exception>(() => read.getValueAsText("count"));
		Assert.Throws<Exception>(() => read.getValueAsFloat("missing"));
		Assert.Throws<Exception>(() => read.setFlag("missing", true));
		Assert.Throws<Exception>(() => new SaveFile("nothing", false));
	}

	[Fact]
	public void SlotsAreUsedOnceSavedAndDescribedByMissionAndDate()
	{
		Game.Load("menu");
		Assert.False(SaveManager.Instance.checkIfSlotIsUsed(3));
		Assert.Equal("Empty", SaveManager.Instance.getSlotDesc(3));
		// With no save yet the last save is -1; saving cMission mission_4 to slot 3 gives the
		// description "Mission 4 - " followed by the date and time to the minute.
		Assert.Equal(-1, SaveManager.Instance.getLastSave());

		PlayerStats.getInstance().cMission = "mission_4";
		SaveManager.Instance.save(3, true);

		Assert.True(SaveManager.Instance.checkIfSlotIsUsed(3));
		Assert.Equal("Mission 4 - " + DateTime.Now.ToString("dd/MM/yyyy HH:mm"), SaveManager.Instance.getSlotDesc(3));
		Assert.Equal(3, SaveManager.Instance.getLastSave());
	}
}
