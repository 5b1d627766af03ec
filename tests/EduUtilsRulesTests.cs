// The rules the comic app and the mini-games rest on: the random rule's blocks, the sound layers
// and a sound's completion, an ObjectSequence's shown child, the chapters' play list, the pending
// load, the fade screen's events, the pointer events and the tweens' eases.
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Interface.InterfacePlayList;
using EduUtils.Interface.Navigation;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Visual.FadeScreen;
using UnityEngine;
using Xunit;

public class EduUtilsRulesTests
{
	[Fact]
	public void TheRandomRuleBlocksWhatIsDrawnOrAddedUntilItIsReset()
	{
		// Over four items a draw is an index from 0 to 3. With 2 blocked, three draws must give 0,
		// 1 and 3 in some order, and each draw becomes the last block.
		Randomizer r = new Randomizer(new string[4]);
		r.randomRule.addBlock(2);
		Assert.Equal(2, r.randomRule.getLastBlock());
		List<int> drawn = Enumerable.Range(0, 3).Select(i => r.getRandom(false)).ToList();
		Assert.Equal(new[] { 0, 1, 3 }, drawn.OrderBy(n => n));
		Assert.Equal(drawn[2], r.randomRule.getLastBlock());
		// With all four blocked, no numbers are left and getRandom throws. Assert.Throws demands
		// exactly System.Exception, not a subclass.
		Assert.False(r.randomRule.hasNumbersLeft());
		Assert.Throws<System.Exception>(() => r.getRandom());

		// Reset lifts every block, so draws again fall in 0 to 3.
		r.randomRule.Reset();
		Assert.True(r.randomRule.hasNumbersLeft());
		Assert.InRange(r.getRandom(), 0, 3);
	}

	[Fact]
	public void SoundsPlayOnTheirLayerAndCompleteOnceWhenTheyEndNotWhenStopped()
	{
		Game.NewApp("empty");
		SoundManager manager = SoundManager.getInstance();
		// One sound takes the VOICE category and one the string "SFX". Describe lists each as its
		// layer followed by the clip in parentheses.
		SoundClip voice = manager.addSound(Scenes.Clip("voice", 1f), SoundCategory.VOICE);
		SoundClip effect = manager.addSound(Scenes.Clip("effect", 1f), "SFX");
		// completed gains 1 per voice completion and 10 per effect completion. The final value of
		// 1 shows the voice completed once, when it ran out, and the stopped effect not at all.
		int completed = 0;
		manager.Play(voice).SoundComplete += s => completed++;
		AudibleSound stopped = effect.Play();
		stopped.SoundComplete += s => completed += 10;
		Host.Run(0.1f);
		Assert.Contains("VOICE (voice)", Host.Describe());
		Assert.Contains("SFX (effect)", Host.Describe());
		Assert.True(manager.IsPlaying(voice));

		stopped.Stop();
		Host.Run(1.1f);
		Assert.False(manager.IsPlaying(voice));
		Assert.Equal(1, completed);

		voice.Play();
		effect.Play();
		// StopAll empties the sound list after a frame, while reset empties it without one.
		manager.StopAll();
		Host.Run(0.1f);
		Assert.DoesNotContain("Sounds:", Host.Describe());
		voice.Play();
		SoundManager.reset();
		Assert.DoesNotContain("Sounds:", Host.Describe());
	}

	[Fact]
	public void AnObjectSequenceShowsItsCurrentChildAlone()
	{
		Game.NewApp("empty");
		Sprites.MainCamera();
		ObjectSequence sequence = Sprites.Sequence("Answer", 100, 100, 50, 50, "a", "b", "c");
		// Only the first child starts active. setCurrentChildIndex(2) activates c alone, and
		// CurrentChildIndex is unsigned, hence 2u.
		Assert.Equal(new[] { true, false, false }, sequence.children.Select(c => c.activeInHierarchy));
		Assert.Equal("a", sequence.GetCurrentSavedComponent<SpriteRenderer>().sprite.name);

		sequence.setCurrentChildIndex(2);
		Assert.Equal(new[] { false, false, true }, sequence.children.Select(c => c.activeInHierarchy));
		Assert.Equal(2u, sequence.CurrentChildIndex);
		Assert.Equal("c", sequence.CurrentChild.name);
		Assert.Equal("c", sequence.GetCurrentSavedComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void AChapterPlaysItsScenesInOrderThenReturnsToTheInterface()
	{
		Game.NewApp("empty");
		// Chapter index 4 is cap5, giving "cap5scene1". A plain ProccessAction queues the first
		// scene in sceneToLoad; the next frame loads it and clears sceneToLoad to "".
		ActionList.currentChapterIndex = 4;
		ActionList.currentChapter.ProccessAction();
		Assert.Equal("cap5scene1", Navigator.getInstance().sceneToLoad);
		Host.Run(0.1f);
		Assert.Equal("cap5scene1", Host.Scene);
		Assert.Equal("", Navigator.getInstance().sceneToLoad);
		// ProccessAction(true) steps on: first to scene2, then to the Interface after it. A plain
		// call afterwards starts again at scene1.
		ActionList.currentChapter.ProccessAction(true);
		Host.Run(0.1f);
		Assert.Equal("cap5scene2", Host.Scene);
		ActionList.currentChapter.ProccessAction(true);
		Host.Run(0.1f);
		Assert.Equal("Interface", Host.Scene);
		ActionList.currentChapter.ProccessAction();
		Host.Run(0.1f);
		Assert.Equal("cap5scene1", Host.Scene);
	}

	[Fact]
	public void AFadeScreenTellsWhenItCoversAndWhenItClearsNotWhenMade()
	{
		Game.NewApp("empty");
		// Made invisible, the screen fires nothing on its own. With FadeInOut(0.5, 0.5), by 0.7 s
		// only VISIBLE has fired and black shows. A second later INVISIBLE follows and black is
		// hidden.
		FadeScreen screen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "foreground9");
		List<FadeState> events = new List<FadeState>();
		screen.FadeEvent += (target, state) => events.Add(state);
		Host.Run(0.5f);
		Assert.Empty(events);

		screen.FadeInOut(0.5f, 0.5f);
		Host.Run(0.7f);
		Assert.Equal(new[] { FadeState.VISIBLE }, events);
		Assert.True(Game.Shows("black"));
		Host.Run(1f);
		Assert.Equal(new[] { FadeState.VISIBLE, FadeState.INVISIBLE }, events);
		Assert.False(Game.Shows("black"));
	}

	[Fact]
	public void APressAndReleaseOverAnObjectIsAClickOnlyWhileItsColliderIsOn()
	{
		Game.NewApp("empty");
		Sprites.MainCamera();
		SpriteRenderer button = Sprites.Button("Button", 200, 200, 100, 100);
		List<MouseEventType> events = new List<MouseEventType>();
		// A press and release on the button yield MOUSE_DOWN, RELEASED and OnMouseClick in that
		// order, and the click at another point adds nothing.
		button.gameObject.AddComponent<MouseEventSystem>().MouseEvent += (target, type) => events.Add(type);
		Host.Click(200, 200);
		Host.Run(0.1f);
		Host.Click(400, 400);
		Host.Run(0.1f);
		Assert.Equal(new[] { MouseEventType.MOUSE_DOWN, MouseEventType.RELEASED, MouseEventType.OnMouseClick }, events);

		// With the collider off the button receives no events, so the count stays 3.
		button.GetComponent<BoxCollider2D>().enabled = false;
		Host.Click(200, 200);
		Host.Run(0.1f);
		Assert.Equal(3, events.Count);
	}

	[Theory]
	[InlineData(Ease.Linear)]
	[InlineData(Ease.OutQuad)]
	[InlineData(Ease.OutBack)]
	[InlineData(Ease.InOutBack)]
	[InlineData(Ease.OutBounce)]
	public void EachEaseReachesItsEndValueAndCallsOnCompleteOnce(Ease ease)
	{
		Game.NewApp("empty");
		Transform t = new GameObject("T").transform;
		int completed = 0;
		// The 0.5 s delay holds x at 0 through the first half second. Halfway through the
		// one-second move, x has left 0. At 1.6 s, past the end at 1.5 s, x is exactly 4 and
		// OnComplete has run once, for every ease listed.
		t.DOMoveX(4f, 1f).SetEase(ease).SetDelay(0.5f).OnComplete(() => completed++);
		Host.Run(0.5f);
		Assert.Equal(0f, t.position.x);
		Host.Run(0.5f);
		Assert.NotEqual(0f, t.position.x);
		Host.Run(0.6f);
		Assert.Equal(4f, t.position.x);
		Assert.Equal(1, completed);
	}

	[Fact]
	public void YoyoLoopsEndWhereTheyBeganAndKillCompletesAtOnce()
	{
		Game.NewApp("empty");
		Transform t = new GameObject("T").transform;
		Tweener yoyo = t.DOScale(2f, 0.5f).SetLoops(2, LoopType.Yoyo);
		// Duration(true) counts loops, so two yoyo legs of 0.5 s make 1 s. The scale passes 1.5
		// going up and ends exactly at one.
		Assert.Equal(1f, yoyo.Duration(true));
		Host.Run(0.5f);
		Assert.True(t.localScale.x > 1.5f);
		Host.Run(0.6f);
		Assert.Equal(Vector3.one, t.localScale);

		bool done = false;
		Tweener move = t.DOMove(new Vector3(1, 2, 3), 10f).OnComplete(() => done = true);
		Host.Run(0.1f);
		// Kill(true) completes the tween: after only 0.1 s of the 10 s move, the position jumps to
		// its end and OnComplete runs.
		move.Kill(true);
		Assert.Equal(new Vector3(1, 2, 3), t.position);
		Assert.True(done);
	}
}
