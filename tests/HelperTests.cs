// Eduke III's debug and scene helpers and its data helpers, each run as a scene or a
// caller uses it.
using System;
using System.Collections.Generic;
using System.Linq;
using ALVITIA.Apex.ColdGUI;
using UnityEngine;
using Xunit;

public class HelperTests
{
	/// <summary>
	/// xUnit makes a new instance for each Fact, so this reset runs before every test and each test
	/// starts from an empty world. Tests that need a scene or a home folder still call Game's
	/// helpers, which reset again.
	/// </summary>
	public HelperTests()
	{
		Host.Reset();
		Host.Echo = false;
	}

	// ------------------------------------------------------------------ debug and scene helpers

	[Fact]
	public void NumberKeysLoadTheirMissionAfterTheFade()
	{
		// Mission 0 is loaded and past its opening fade before the SwitchMissions object is added,
		// so that object comes from the test and not from the scene.
		Game.NewMission(0);
		new GameObject("Debug").AddComponent<SwitchMissions>();
		// Both the key code and its typed character are sent, so the key is seen however it is
		// read. Three seconds later mission 0 is still loaded, so 7 loads nothing.
		Host.Press(KeyCode.Alpha7); Host.Type("7");
		Host.Run(3f);
		Assert.Equal("mission_0", Host.Scene);

		// Pressing 3 starts the fade first. The scene is unchanged after 1 s with FadeScreen on,
		// and mission_3 is loaded by 2.2 s, so the load waits for the fade.
		Host.Press(KeyCode.Alpha3); Host.Type("3");
		Host.Run(1f);
		Assert.Equal("mission_0", Host.Scene);
		Assert.True(FadeScreen.Instance.enabled);
		Host.Run(1.2f);
		Assert.Equal("mission_3", Host.Scene);
	}

	[Fact]
	public void StatisticsShowsItsWindowThenTurnsItselfOff()
	{
		// The only MeshRenderer in the world, which is why the window should count one renderer
		// object.
		new GameObject("Box", typeof(MeshRenderer));
		Statistics stats = new GameObject("Stats").AddComponent<Statistics>();
		Host.Run(2f);
		Assert.True(Game.Shows("Statistics"));
		Assert.True(Game.Shows("Renderer Objects: 1"));
		Assert.True(Game.Shows("Resolution: 1024x768"));
		// 33.3 ms per frame is 1000/30, the figure the test expects for 30 frames a second.
		Assert.True(Game.Shows("33.3ms/frame  (30.0FPS)"));

		// The window is still on after 9 s and off after 10 s, so it turns itself off in that
		// second.
		Host.Run(7f);
		Assert.True(stats.enabled);
		Host.Run(1f);
		Assert.False(stats.enabled);
		Assert.False(Game.Shows("Statistics"));
	}

	[Fact]
	public void LightPlatformAndFlipBookChangeOverTime()
	{
		GameObject lamp = new GameObject("Lamp", typeof(Light), typeof(BoxCollider), typeof(LightScript));
		// Starting at 0 means the later intensity of 5 can only come from the trigger.
		lamp.light.intensity = 0;
		GameObject hero = new GameObject("Hero", typeof(BoxCollider));
		GameObject platform = new GameObject("Platform", typeof(PlayerPlatformSpinner));
		Sequence frames = Gui.Add<GUIImage>(Gui.Root("Root"), "Frames", 0, 0, 64, 64).gameObject.AddComponent<Sequence>();
		frames.images = new[] { Scenes.Image("f0"), Scenes.Image("f1"), Scenes.Image("f2") };

		List<string> shown = new List<string>();
		Host.Trigger(lamp, hero);
		// Each frame reads the one image drawn and records it only when it differs from the last
		// recorded. The list therefore holds the order of changes, and f0 after f2 shows the
		// frames loop.
		for (int i = 0; i < 15; i++) {
			Host.Frame();
			string image = Host.Screen.Single(d => d.Kind == "Image").Text;
			if (shown.Count == 0 || shown.Last() != image) shown.Add(image);
		}
		Assert.Equal(new[] { "f0", "f1", "f2", "f0" }, shown.Take(4));
		Host.Run(1.7f);
		Assert.Equal(5f, lamp.light.intensity);

		// After the hero leaves, the light is back to 0 within 2.1 s. The platform has been
		// spinning the whole time, and its yaw is checked within a 10-degree window.
		Host.TriggerExit(lamp, hero);
		Host.Run(2.1f);
		Assert.Equal(0f, lamp.light.intensity);
		Host.Run(3.2f);
		Assert.InRange(platform.transform.eulerAngles.y, 130f, 140f);
	}

	[Fact]
	public void TextFieldVoiceHashAndLineHelpersGiveTheirResults()
	{
		GUITextField field = Gui.Add<GUITextField>(Gui.Root("Root"), "Name", 10, 10, 200, 30);
		TextElement element = field.gameObject.AddComponent<TextElement>();
		Host.Frame();
		// The first frame draws the field, then the click at (50, 25) falls inside its rect (x
		// 10–210, y 10–40) to focus it. The space and the newline are both expected to be dropped
		// from the text.
		Host.Click(50, 25); Host.Frame();
		Host.Type("Ada Love\nlace"); Host.Frame();
		Assert.Equal("AdaLovelace", element.text);

		SoundsStorage voices = new GameObject("Voices").AddComponent<SoundsStorage>();
		GameObject guide = new GameObject("Guide");
		// The clip is expected to play on the passed object's own audio source.
		SoundsStorage.Instance.PlaySound(guide, Scenes.Clip("v_m0_B0"));
		Assert.True(guide.audio.isPlaying);
		Assert.Equal("v_m0_B0", guide.audio.clip.name);

		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Crypto.genHash("abc"));

		// Two points at one depth have no point at z 0: place them again.
		Vector3 p0 = Vector3.zero, p1 = Vector3.zero;
		// Each try resets Host so only one Lines object exists. The loop stops at the first try
		// where p0 and p1 differ in z, and there are at most 6 tries.
		for (int i = 0; i < 6 && p0.z == p1.z; i++) {
			Host.Reset();
			new GameObject("Lines").AddComponent<Test>();
			Host.Frame();
			p0 = GameObject.Find("p0").transform.position;
			p1 = GameObject.Find("p1").transform.position;
		}
		Vector3 p2 = GameObject.Find("p2").transform.position;
		Assert.Equal(0f, p2.z);
		// A near-zero cross product means p0, p1 and p2 lie on one line, so p2 is that line's
		// point at z 0.
		Assert.True(Vector3.Cross(p1 - p0, p2 - p0).magnitude < 0.01f, p0 + " " + p1 + " " + p2);
	}

	// ------------------------------------------------------------------ data helpers

	[Fact]
	public void BinaryTreeAddsTraversesMovesAndRemovesSubtrees()
	{
		BinaryTree tree = new BinaryTree("a");
		// Nodes are addressed by the index the Add calls return, and the root is index 0.
		int b = tree.AddLeftNode("b", 0);
		int c = tree.AddRightNode("c", 0);
		tree.AddLeftNode("d", b);
		tree.AddRightNode("e", b);
		tree.setNodeValue(c, "C");
		Assert.Equal("abdeC", tree.preOrderTraversal(0));

		// Removing b also drops its children d and e.
		tree.removeNode(b);
		Assert.Equal("aC", tree.preOrderTraversal(0));
		int f = tree.AddRightNode("f", c);
		Assert.Equal("f", tree.getNodeValue(f));
		tree.setLeftChildNode(0, f);
		// f is printed once, so moving it under the root also detaches it from C.
		Assert.Equal("afC", tree.preOrderTraversal(0));
	}

	[Fact]
	public void LineWrapCutsAtSpacesAndRefusesShortText()
	{
		// At width 12, "one two " is 8 characters and adding "three" would reach 13, so the cut
		// falls before it. The trailing space stays on the first line.
		Assert.Equal(new[] { "one two ", "three four" }, Utils.LineWrap("one two three four", 12, false));
		// Text shorter than the width yields null, not a one-line array.
		Assert.Null(Utils.LineWrap("short", 10, false));
	}

	[Fact]
	public void SmoothRandomDriftsSmoothlyThroughFractalNoise()
	{
		Vector3 first = SmoothRandom.GetVector3(10f), last = first;
		float firstValue = SmoothRandom.Get(1000f);
		for (int i = 0; i < 90; i++) {
			Host.Frame();
			Vector3 now = SmoothRandom.GetVector3(10f);
			// Each frame's step stays under 0.05, yet after 90 frames the total drift exceeds it,
			// and Get changes with time too.
			Assert.True((now - last).magnitude < 0.05f);
			last = now;
		}
		Assert.True((last - first).magnitude > 0.05f);
		Assert.NotEqual(firstValue, SmoothRandom.Get(1000f));
	}

	[Fact]
	public void WordSetsAreDrawnOnceEachThenRefilledByReset()
	{
		// Twelve items in sets of six make two sets. Set k holds m4_(6k−6) through m4_(6k−1); for
		// example, set 2 holds m4_6 to m4_11.
		TextSetGenerator sets = new TextSetGenerator(12, "m4_", 6);
		List<int> drawn = new List<int>();
		for (int i = 0; i < 2; i++) {
			string[] names = sets.getSet().Select(t => t.name).ToArray();
			Assert.Equal(Enumerable.Range(sets.lastSet * 6 - 6, 6).Select(n => "m4_" + n), names);
			drawn.Add(sets.lastSet);
		}
		// Both sets are drawn once, in either order. A third draw throws until reset, and 10 items
		// in sets of six throws at construction.
		Assert.Equal(new[] { 1, 2 }, drawn.OrderBy(n => n));
		Assert.ThrowsAny<Exception>(() => sets.getSet());
		sets.reset();
		Assert.Equal(6, sets.getSet().Length);
		Assert.ThrowsAny<Exception>(() => new TextSetGenerator(10, "m4_", 6));
	}
}
