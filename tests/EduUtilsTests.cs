// The helper library's Common and Characters parts: arrays, components and the 2D
// characters, run as a caller or a scene uses them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EduUtils.Characters;
using EduUtils.Common;
using UnityEngine;
using Xunit;
using Pair = EduUtils.Common.Tuple<int, string>;

public class EduUtilsTests
{
	/// <summary>Named as the close button FlappyChar's taps leave alone.</summary>
	public class GameCloseButton : MonoBehaviour { }

	/// <summary>
	/// Keeper marks its object to survive scene loads in SafeStart. This lets the first Keeper meet
	/// the copy that each load of Level creates.
	/// </summary>
	public class Keeper : DuplicateSafeComponent<Keeper>
	{
		protected override void SafeStart() { DontDestroyOnLoad(gameObject); }
	}

	/// <summary>
	/// xUnit builds a new instance for each test, so Host is reset before every test in this class.
	/// </summary>
	public EduUtilsTests()
	{
		Host.Reset();
		Host.Echo = false;
	}

	// ------------------------------------------------------------------ arrays

	[Fact]
	public void ShufflesReplayOnParallelArraysAndHelpersCompareAndJoin()
	{
		int[] numbers = Enumerable.Range(0, 20).ToArray();
		string[] names = numbers.Select(n => "n" + n).ToArray();
		// randomize shuffles numbers, and randomizeSameOrder replays that shuffle on names. As a
		// result, names[i] stays "n" + numbers[i].
		ArrayUtils.randomize(ref numbers);
		ArrayUtils.randomizeSameOrder(ref names);
		Assert.Equal(numbers.Select(n => "n" + n), names);
		// compareArrays accepts the shuffled array against 0 to 19 in order.
		Assert.True(ArrayUtils.compareArrays(numbers, Enumerable.Range(0, 20).ToArray()));

		List<int> list = Enumerable.Range(0, 5).ToList();
		List<string> labels = list.Select(n => "n" + n).ToList();
		ArrayUtils.randomizeList(ref list);
		// The list pair replays its shuffle the same way.
		ArrayUtils.randomizeListSameOrder(ref labels);
		Assert.Equal(list.Select(n => "n" + n), labels);

		// Concat keeps both arrays' order and duplicates, giving 1,1,3,1,2. compareOrderedArrays
		// checks positions, so {1,2} and {2,1} differ. getCommonElements keeps each element of the
		// first array found in the second, including both 1s.
		int[] joined = ArrayUtils.Concat(new[] { 1, 1, 3 }, new[] { 1, 2 });
		Assert.Equal("1,1,3,1,2", ArrayUtils.ArrayToString(joined));
		Assert.True(ArrayUtils.hasDuplicates(joined));
		Assert.False(ArrayUtils.compareOrderedArrays(new[] { 1, 2 }, new[] { 2, 1 }));
		Assert.Equal(new[] { 1, 1 }, ArrayUtils.getCommonElements(new[] { 1, 1, 3 }, new[] { 1, 2 }));

		MultiDimensionalArray<ArrayWrapper<Pair>> rows = new MultiDimensionalArray<ArrayWrapper<Pair>>(2);
		rows[0] = new ArrayWrapper<Pair> { Items = new[] { new Pair(1, "a") } };
		rows[1] = new ArrayWrapper<Pair> { Items = new[] { new Pair(2, "b") } };
		// Reading Second from each row's first pair gives a, then b.
		Assert.Equal("a,b", string.Join(",", rows.Cast<ArrayWrapper<Pair>>().Select(r => r.Items[0].Second)));
	}

	[Fact]
	public void ReplaysNeedAShuffleOfTheSameLengthAndIndexErrorsNameTheIndex()
	{
		// With lastOrder cleared, a replay fails with "use randomize first". After a three-element
		// shuffle, replaying onto two names fails with "same length".
		ArrayUtils.lastOrder = null;
		string[] names = { "a", "b" };
		Assert.Contains("use randomize first", Assert.ThrowsAny<Exception>(() => ArrayUtils.randomizeSameOrder(ref names)).Message);
		int[] three = { 1, 2, 3 };
		ArrayUtils.randomize(ref three);
		Assert.Contains("same length", Assert.ThrowsAny<Exception>(() => ArrayUtils.randomizeSameOrder(ref names)).Message);

		MultiDimensionalArray<int> row = new MultiDimensionalArray<int>(2);
		// Reading index 5 of a two-element array throws IndexOutOfRangeException, whose message
		// ends with the index as "(5)".
		Assert.EndsWith("(5)", Assert.Throws<IndexOutOfRangeException>(() => row[5]).Message);
	}

	// ------------------------------------------------------------------ components

	static IEnumerator Steps(List<string> steps, string name, bool fail = false)
	{
		// Records its start, waits a second, then either throws or records its end.
		steps.Add(name + " starts");
		yield return new WaitForSeconds(1f);
		if (fail) throw new InvalidOperationException("web request failed");
		steps.Add(name + " ends");
	}

	[Fact]
	public void StandaloneCoroutinesWaitOnTheirOwnObjectsAndAreCleanedUpAsAsked()
	{
		List<string> steps = new List<string>();
		// Each coroutine runs on an object named after it. At 0.5 s all three have started, and at
		// 1.2 s all have ended in start order.
		StandaloneCoroutineHelper.StartCoroutine(Steps(steps, "Delayed"), "Delayed");
		StandaloneCoroutineHelper.StartCoroutine(Steps(steps, "Kept"), "Kept", StandaloneCoroutineHelper.DestroyMode.NONE, true);
		StandaloneCoroutineHelper.StartCoroutine(Steps(steps, "Left"), "Left");
		Host.Run(0.5f);
		Assert.Equal(new[] { "Delayed starts", "Kept starts", "Left starts" }, steps);
		Host.Run(0.7f);
		Assert.Equal(new[] { "Delayed starts", "Kept starts", "Left starts", "Delayed ends", "Kept ends", "Left ends" }, steps);
		// A frame later, Delayed's object, under the default mode, is gone, while Kept, under
		// NONE, stays.
		Host.Run(0.1f);
		Assert.Null(GameObject.Find("Delayed"));
		Assert.NotNull(GameObject.Find("Kept"));

		steps.Clear();
		// Across a scene load, Persisting, started with DELAYED and true, reaches its end and then
		// loses its object. Local, started with defaults, never ends.
		StandaloneCoroutineHelper.StartCoroutine(Steps(steps, "Persisting"), "Persisting", StandaloneCoroutineHelper.DestroyMode.DELAYED, true);
		StandaloneCoroutineHelper.StartCoroutine(Steps(steps, "Local"), "Local");
		Host.LoadScene("Other");
		Host.Run(1.2f);
		Assert.Equal(new[] { "Persisting starts", "Local starts", "Persisting ends" }, steps);
		Assert.Null(GameObject.Find("Persisting"));
	}

	[Fact]
	public void AFailingCoroutineLosesItsObjectAtOnce()
	{
		List<string> steps = new List<string>();
		// Under IMMIDIATE, the exception raised after the wait removes the object by 1.1 s,
		// reaches Host.Log and leaves no end step.
		StandaloneCoroutineHelper.StartCoroutine(Steps(steps, "Request", true), "Request", StandaloneCoroutineHelper.DestroyMode.IMMIDIATE);
		Host.Run(1.1f);
		Assert.Null(GameObject.Find("Request"));
		Assert.Contains(Host.Log, line => line.Contains("web request failed"));
		Assert.Equal(new[] { "Request starts" }, steps);
	}

	[Fact]
	public void ADuplicateSafeComponentKeepsOneWorkingInstanceAcrossSceneLoads()
	{
		// Every load of Level adds a Keeper. The master persists, so a second load leaves two,
		// with only the master enabled, and logs the error in its own wording.
		Host.RegisterScene("Level", () => new GameObject("Keeper").AddComponent<Keeper>());
		Host.LoadScene("Level");
		Keeper master = UnityEngine.Object.FindObjectOfType<Keeper>();
		Host.LoadScene("Level");
		Keeper[] all = UnityEngine.Object.FindObjectsOfType<Keeper>();
		Assert.Equal(2, all.Length);
		Assert.Equal(new[] { master }, all.Where(k => k.enabled));
		Assert.Contains("Error: A Keeper has more then 1 instance active.", Host.Log);

		// With the master destroyed, the next load's fresh Keeper is the only enabled one.
		// Assert.Single counts the matches of its predicate.
		UnityEngine.Object.DestroyImmediate(master.gameObject);
		Host.LoadScene("Level");
		Assert.Single(UnityEngine.Object.FindObjectsOfType<Keeper>(), k => k.enabled);
	}

	[Fact]
	public void EduCamLetterboxesOrPillarboxesTo16By9()
	{
		// Adding EDUCam sets Instance. The starting rect keeps full width and 0.75 of the height,
		// leaving bands of 0.125 above and below.
		Camera view = new GameObject("Main Camera", typeof(Camera)).GetComponent<Camera>();
		EDUCam cam = view.gameObject.AddComponent<EDUCam>();
		Assert.Same(cam, EDUCam.Instance);
		AssertRect(new Rect(0, 0.125f, 1, 0.75f), view.rect);

		// At 2560 by 1080 the screen is wider than 16:9, so the width shrinks instead: 1.778 /
		// 2.370 = 0.75, centered at x 0.125. At 1920 by 1080, exactly 16:9, the rect is full.
		Screen.SetResolution(2560, 1080, true);
		cam.updateAspect();
		AssertRect(new Rect(0.125f, 0, 0.75f, 1), view.rect);
		cam.updateAspect(1920, 1080);
		AssertRect(new Rect(0, 0, 1, 1), view.rect);
	}

	static void AssertRect(Rect expected, Rect actual)
	{
		// Sums the four absolute differences and compares the total against 0.001, since aspect
		// divisions need not be exact. On failure it shows the actual rect.
		Assert.True(Mathf.Abs(expected.x - actual.x) + Mathf.Abs(expected.y - actual.y) + Mathf.Abs(expected.width - actual.width) + Mathf.Abs(expected.height - actual.height) < 0.001f, actual.ToString());
	}

	// ------------------------------------------------------------------ characters

	[Fact]
	public void FlappyCharFlapsOnATapOnceAliveButNotOnTheCloseButton()
	{
		// The camera is tagged MainCamera and set back on z. Close carries GameCloseButton three
		// units to the right.
		GameObject view = new GameObject("Main Camera", typeof(Camera), typeof(EDUCam));
		view.tag = "MainCamera";
		view.transform.position = new Vector3(0, 0, -10);
		GameObject close = new GameObject("Close", typeof(Collider2D), typeof(GameCloseButton));
		close.transform.position = new Vector3(3, 0, 0);
		FlappyChar bird = new GameObject("Bird").AddComponent<FlappyChar>();
		Rigidbody2D body = bird.GetComponent<Rigidbody2D>();

		// Before Init, a tap changes nothing.
		Host.Click(512, 384); Host.Frame();
		Assert.Equal(Vector2.zero, body.velocity);

		// Once Init has run, a frame sets the velocity to (4, 0) and clamps the 80 degree rotation
		// to 45.
		bird.Init();
		body.rotation = 80f;
		Host.Frame();
		Assert.Equal(new Vector2(4, 0), body.velocity);
		Assert.Equal(45f, body.rotation);
		// A tap sets the vertical speed to 0.04, checked to four decimals. The tap at 900, 384
		// then changes neither velocity component.
		Host.Click(512, 384); Host.Frame();
		Assert.Equal(0.04f, body.velocity.y, 4);
		Host.Click(900, 384); Host.Frame();
		Assert.Equal(0.04f, body.velocity.y, 4);
		Assert.Equal(4f, body.velocity.x);
	}

	[Fact]
	public void RocketCharMovesWithinItsBoundsJumpsAndReportsContacts()
	{
		GameObject go = new GameObject("Rocket", typeof(Rigidbody2D), typeof(Collider2D));
		RocketChar rocket = go.AddComponent<RocketChar>();
		rocket.minX = -1;
		rocket.maxX = 1;
		// Holding A for one second within -1 to 1 moves x to -0.5, a speed of half a unit per
		// second. Four seconds to the right would cover two units but stop near maxX.
		Host.KeyDown(KeyCode.A); Host.Run(1f); Host.KeyUp(KeyCode.A);
		Assert.Equal(-0.5f, go.transform.position.x, 2);
		Host.KeyDown(KeyCode.RightArrow); Host.Run(4f); Host.KeyUp(KeyCode.RightArrow);
		Assert.InRange(go.transform.position.x, 0.98f, 1f);
		// With canMove off, left input leaves x where it was.
		rocket.canMove = false;
		Host.KeyDown(KeyCode.LeftArrow); Host.Run(1f); Host.KeyUp(KeyCode.LeftArrow);
		Assert.InRange(go.transform.position.x, 0.98f, 1f);

		// addJump replaces the velocity with (0, 10), dropping both the sideways motion and the
		// fall. A second call gives the same result, not 20.
		rocket.body.velocity = new Vector2(1, -3);
		rocket.addJump();
		Assert.Equal(new Vector2(0, 10), rocket.body.velocity);
		rocket.addJump();
		Assert.Equal(new Vector2(0, 10), rocket.body.velocity);

		List<string> contacts = new List<string>();
		rocket.RocketCharHit += (who, other, collision) => contacts.Add("hit " + other.name);
		rocket.RocketCharTriggered += (who, other) => contacts.Add("trigger " + other.name);
		// A collision reports through RocketCharHit and a trigger through RocketCharTriggered,
		// each with the other object, in the order they happen.
		Host.Collide(go, new GameObject("Rock", typeof(Collider2D)));
		Host.Trigger(go, new GameObject("Star", typeof(Collider2D)));
		Assert.Equal(new[] { "hit Rock", "trigger Star" }, contacts);
	}
}
