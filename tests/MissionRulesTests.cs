// Rules under the mission jobs: InitScene's frame-rate thresholds, the XML lookup, tweened moves and
// the child search.
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

public class MissionRulesTests
{
	[Theory]
	[InlineData(15, SaveManager.QualityL.Low)]
	[InlineData(25, SaveManager.QualityL.Medium)]
	[InlineData(40, SaveManager.QualityL.High)]
	public void SlowFrameRatesLowerTheQualityAfterFifteenSeconds(int fps, SaveManager.QualityL expected)
	{
		Game.NewHome();
		Game.Load("mission_4");
		// The second argument is the frame step: at 15 fps that is 1/15 s. Quality stays High for
		// 14 s and has dropped by 15.5 s, to Low at 15 fps and Medium at 25, while 40 fps keeps
		// High.
		Host.Run(14f, 1f / fps);
		Assert.Equal(SaveManager.QualityL.High, SaveManager.Instance.quality);
		Host.Run(1.5f, 1f / fps);
		Assert.Equal(expected, SaveManager.Instance.quality);
	}

	[Fact]
	public void AMissionRunInThePlayerKeepsHighQuality()
	{
		Game.NewHome();
		TextReader input = Console.In;
		TextWriter output = Console.Out;
		// The Player reads the command "wait 16" from standard input, which runs mission_1 past
		// the 15 s check; the finally block puts the console streams back even if Main throws.
		Console.SetIn(new StringReader("wait 16\n"));
		Console.SetOut(TextWriter.Null);
		try {
			Program.Main(new[] { "mission_1" });
		}
		finally {
			Console.SetIn(input);
			Console.SetOut(output);
		}
		Assert.Equal(SaveManager.QualityL.High, SaveManager.Instance.quality);
	}

	[Fact]
	public void XmlLookupReturnsTheIndexedNodeAndFailsPastTheEnd()
	{
		string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
		File.WriteAllText(file, "<language><a><t>zero</t><t>one</t></a><b>two</b></language>");
		// The index counts the XPath's matches from 0, so index 1 is the second t, index 2 is past
		// the end and throws, and "//b" matches at any depth.
		Assert.Equal("one", HandlingXML.ReadFromXML(file, "/language/a/t", 1));
		Assert.ThrowsAny<Exception>(() => HandlingXML.ReadFromXML(file, "/language/a/t", 2));
		Assert.Equal("two", HandlingXML.ReadFromXML(file, "//b", 0));
	}

	[Fact]
	public void MoveToTargetTweensOverItsTimeAndWaitsWhilePaused()
	{
		Host.Reset();
		Host.Echo = false;
		PlayerMethods methods = new GameObject("Methods").AddComponent<PlayerMethods>();
		GameObject hero = new GameObject("Hero", typeof(Rigidbody));
		GameObject point = new GameObject("Point");
		point.transform.position = new Vector3(4, 0, 0);
		point.transform.eulerAngles = new Vector3(0, 90, 0);

		// A 2 s move to x = 4 is halfway, at x = 2, after 1 s. With timeScale at 0 it holds for a
		// second, then finishes within 1.1 s, leaving the exact position and the 90 degree turn, a
		// kinematic body and no iTween component.
		methods.MoveGOToTarget(hero, point, 2f);
		Host.Run(1f);
		Assert.Equal(2f, hero.transform.position.x, 1);
		Time.timeScale = 0;
		Host.Run(1f);
		Assert.Equal(2f, hero.transform.position.x, 1);
		Time.timeScale = 1;
		Host.Run(1.1f);

		Assert.Equal(new Vector3(4, 0, 0), hero.transform.position);
		Assert.Equal(90f, hero.transform.eulerAngles.y, 2);
		Assert.True(hero.rigidbody.isKinematic);
		Assert.Null(hero.GetComponent<iTween>());
	}

	[Fact]
	public void ChildSearchGoesDownTheWholeTreeAndLineWrapKeepsWordsWhole()
	{
		Host.Reset();
		GameObject root = new GameObject("Boy");
		GameObject arm = new GameObject("Bip01_Spine");
		arm.transform.parent = root.transform;
		GameObject forearm = new GameObject("Bip01_R_Forearm");
		forearm.transform.parent = arm.transform;

		// The search finds a grandchild and gives null for a name not in the tree.
		Assert.Same(forearm.transform, Utils.SearchForAChild(root.transform, "Bip01_R_Forearm"));
		Assert.Null(Utils.SearchForAChild(root.transform, "Bip01_L_Forearm"));
		Assert.Equal(1, Utils.indexOfGameObject(new[] { root, arm }, arm));
		// At width 8, "one two" (7 characters) fits, and adding " three" would pass 8, so "three"
		// starts the second line.
		Assert.Equal(new ArrayList { "one two", "three" }, Utils.LineWrap("one two three", 8));
	}
}
