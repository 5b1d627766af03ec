// The comic-book app as the Player sets it up: the Interface, the first run's intro, a comic scene
// playing and skipping, a question, and the ways back to the Interface.
using System.Linq;
using ComicBook;
using ComicBook.Actions;
using UnityEngine;
using Xunit;

public class ComicTests
{
	/// <summary>
	/// A clip counts as playing only when Host.Describe's text holds its name inside parentheses,
	/// as in the "VOICE (voice)" form the sound test checks. For example, "(voice)" does not match
	/// "(hero_voice)".
	/// </summary>
	static bool Playing(string clip) { return Host.Describe().Contains("(" + clip + ")"); }

	/// <summary>
	/// GameObject.Find returns null for a missing or inactive object, so Alpha then throws instead
	/// of reporting zero.
	/// </summary>
	static float Alpha(string name) { return GameObject.Find(name).GetComponent<SpriteRenderer>().color.a; }

	[Fact]
	public void InterfaceOpensTheFreeItemsAndOffersTheLockedOnes()
	{
		Game.NewApp("Interface");
		// Only cap1 lacks the grayscale effect. cap2 and its game cap2game1 carry it, and Eduke is
		// drawn at half alpha.
		Assert.Null(GameObject.Find("cap1").GetComponent<_2dxFX_GrayScale>());
		Assert.NotNull(GameObject.Find("cap2").GetComponent<_2dxFX_GrayScale>());
		Assert.NotNull(GameObject.Find("cap2game1").GetComponent<_2dxFX_GrayScale>());
		Assert.Equal(0.5f, Alpha("Eduke"));

		// Clicking a grayed item opens BuyBox, and clicking Eduke changes nothing. After both, the
		// scene is still the Interface.
		Game.Click("cap2");
		Assert.True(Game.Shows("BuyBox"));
		Assert.Equal("Interface", Host.Scene);
		Game.Click("Eduke");
		Assert.Equal("Interface", Host.Scene);

		// Each click starts from a freshly loaded Interface. A game loads under its own name,
		// Intro loads Intro1, and a chapter loads its first scene.
		Game.Click("cap1game1");
		Assert.Equal("cap1game1", Host.Scene);
		Game.Load("Interface");
		Game.Click("Intro");
		Assert.Equal("Intro1", Host.Scene);
		Game.Load("Interface");
		Game.Click("cap1");
		Assert.Equal("cap1scene1", Host.Scene);
	}

	[Fact]
	public void TheFirstRunPlaysTheIntroOnce()
	{
		// On a new home the first Interface load turns into Intro1. The second load stays on the
		// Interface after a second of play, so the intro does not show again.
		Game.NewHome();
		Game.Load("Interface");
		Assert.Equal("Intro1", Host.Scene);

		Game.Load("Interface");
		Host.Run(1f);
		Assert.Equal("Interface", Host.Scene);
	}

	[Fact]
	public void AComicScenePlaysItsActionsInOrderAClickSkipsAndTheEndGoesToTheChaptersNextScene()
	{
		Game.NewApp("Interface");
		// Right after the click the hero lies strictly between its start and end points and the
		// voice is silent, so the move runs over time and holds the voice back.
		Game.Click("cap1");
		Transform hero = GameObject.Find("Hero").transform;
		Vector3 start = Sprites.At(100, 500), end = Sprites.At(300, 500);
		Assert.InRange(hero.position.x, start.x + 0.1f, end.x - 0.1f);
		Assert.False(Playing("hero_voice"));

		// Two seconds in, the hero sits exactly on the end point, Panel1 is fully opaque, and only
		// now is hero_voice heard.
		Host.Run(2f);
		Assert.Equal(end, hero.position);
		Assert.Equal(1f, Alpha("Panel1"));
		Assert.True(Playing("hero_voice"));

		// The voice's skip group is skipped: the voice stops and the hero turns and grows at once.
		Host.Click(512, 384);
		// Just after the click the voice is gone, but the scale lies strictly between 1 and 1.5,
		// so the skip starts the grow tween without jumping to its end. A second later the scale
		// reaches 1.5 and the turn reaches 30 degrees, compared to three decimals.
		Host.Run(0.2f);
		Assert.False(Playing("hero_voice"));
		Assert.InRange(hero.localScale.x, 1.01f, 1.49f);
		Host.Run(1f);
		Assert.Equal(Vector3.one * 1.5f, hero.localScale);
		Assert.Equal(30f, hero.eulerAngles.z, 3);

		// Panel2 is on screen, yet 2.5 s later the scene is unchanged. Only a click on Panel2
		// loads the chapter's next scene.
		Assert.True(GameObject.Find("Panel2") != null);
		Host.Run(2.5f);
		Assert.Equal("cap1scene1", Host.Scene);
		Game.Click("Panel2");
		Host.Run(1f);
		Assert.Equal("cap1scene2", Host.Scene);
	}

	[Fact]
	public void TheIntroEndsOnItsNextScene()
	{
		Game.NewApp("Intro1");
		// Seven seconds of play alone never leave Intro1. Clicking Panel1 loads the Interface as
		// the intro's next scene.
		Host.Run(7f);
		Assert.Equal("Intro1", Host.Scene);
		Game.Click("Panel1");
		Host.Run(1f);
		Assert.Equal("Interface", Host.Scene);
	}

	[Fact]
	public void AQuestionWaitsForTheRightPictureAndFadesOrTakesOutAWrongOne()
	{
		Game.NewApp("cap1scene2");
		Host.Run(7f);
		QuestionAction question = Object.FindObjectOfType<QuestionAction>();
		// The question sprite's name minus "question_" is the right option's sprite name; for
		// example, "question_apple" gives "apple". Single throws unless exactly one option shows
		// that name.
		string asked = GameObject.Find("Question").GetComponent<SpriteRenderer>().sprite.name.Replace("question_", "");
		string[] options = { "Option1", "Option2", "Option3" };
		string right = options.Single(o => GameObject.Find(o).GetComponent<SpriteRenderer>().sprite.name == asked);
		string[] wrong = options.Where(o => o != right).ToArray();

		// A click beside the pictures skips nothing while the question waits.
		Host.Click(512, 700);
		Host.Run(0.2f);
		// With the bad-click action the scene sets, a wrong pick fades to half alpha within half a
		// second, and well_done stays silent.
		Game.Click(wrong[0]);
		Host.Run(0.5f);
		Assert.Equal(0.5f, Alpha(wrong[0]), 3);
		Assert.False(Playing("well_done"));

		// Switching to TAKE_OUT mid-question takes effect on the next wrong click, which moves the
		// picture down before any frame runs. Right after the right click, that picture stands
		// exactly at y -15.
		question.ActionOnBadClick = QuestionAction.ActionOnClick.TAKE_OUT;
		float y = GameObject.Find(wrong[1]).transform.position.y;
		Game.Click(wrong[1]);
		Assert.True(GameObject.Find(wrong[1]).transform.position.y < y);
		Assert.False(Playing("well_done"));

		Game.Click(right);
		Assert.Equal(-15f, GameObject.Find(wrong[1]).transform.position.y);
		Assert.True(Playing("well_done"));
	}

	static string Shown(string name) { return GameObject.Find(name).GetComponent<SpriteRenderer>().sprite.name; }

	[Fact]
	public void AQuestionShowsItsPictureWhenItAlsoSpeaksAndOneRightAnswerOfSeveral()
	{
		string[] options = { "Option1", "Option2", "Option3" };
		// NewApp's callback changes the scene's QuestionAction. In BOTH mode, with one two-second
		// clip per word, the asked name both matches one option's picture and picks the clip; for
		// example, "pear" plays say_pear.
		Game.NewApp("cap1scene2", () => {
			QuestionAction both = Object.FindObjectOfType<QuestionAction>();
			both.questionMode = QuestionAction.QuestionMode.BOTH;
			both.questionSounds = new[] { "apple", "pear", "plum" }.Select(w => Scenes.Clip("say_" + w, 2f)).ToArray();
		});
		Host.Run(7f);
		string asked = Shown("Question").Replace("question_", "");
		Assert.Contains(options, o => Shown(o) == asked);
		Assert.True(Playing("say_" + asked));

		// Apple and pear are right, plum and cherry wrong: one right answer is shown, and it is taken.
		for (int load = 0; load < 6; load++) {
			// Each of the six loads draws again. Indexes 0 and 1 mark apple and pear as right
			// among the four sprites, and Single demands exactly one right picture among the three
			// shown.
			Game.NewApp("cap1scene2", () => {
				QuestionAction two = Object.FindObjectOfType<QuestionAction>();
				two.allSpritesCanBeCorrect = false;
				two.correctSpriteIndexes = new[] { 0, 1 };
				two.options = new[] { "apple", "pear", "plum", "cherry" }.Select(f => Sprites.Image(f, 200, 200)).ToArray();
			});
			Host.Run(7f);
			string right = options.Single(o => Shown(o) == "apple" || Shown(o) == "pear");
			Game.Click(right);
			Assert.True(Playing("well_done"));
		}
	}

	[Fact]
	public void ASkipBeforeTheQuestionInItsGroupGoesOnToTheQuestion()
	{
		Game.NewApp("cap1scene2", () => {
			// Think becomes Slide3's second action, in skip group 1, and holds back later actions
			// for five seconds.
			ComicBookSlide slide = Object.FindObjectsOfType<ComicBookSlide>().Single(s => s.name == "Slide3");
			WaitAction think = new GameObject("Think").AddComponent<WaitAction>();
			think.transform.parent = slide.transform;
			think.SkipGroup = 1;
			think.WaitToFinishBeforeNextAction = true;
			think.Length = 5f;
			slide.actions.Insert(1, think);
			// Insert shifts every later action one place, so each Index is rewritten to match its
			// new position.
			for (int i = 0; i < slide.actions.Count; i++) slide.actions[i].Index = i;
		});
		Host.Run(7f);
		// The click falls during Think. Shortly after, the question is up and answerable, so the
		// skip moved on to the question rather than past it.
		Host.Click(512, 700);
		Host.Run(0.2f);
		string asked = Shown("Question").Replace("question_", "");
		Game.Click(new[] { "Option1", "Option2", "Option3" }.Single(o => Shown(o) == asked));
		Assert.True(Playing("well_done"));
	}

	[Fact]
	public void TheCloseButtonAndAFinishedGameLeadBackToTheInterface()
	{
		Game.NewApp("cap3scene1");
		// The closebtn in a chapter scene goes straight back to the Interface.
		Game.Click("closebtn");
		Assert.Equal("Interface", Host.Scene);

		// die() shows GameOutro after 0.2 s, and clicking Outro loads NextLevel. Without a
		// NextLevel, the Outro click returns to the Interface.
		ComicBookGameScript game = new GameObject("Game").AddComponent<ComicBookGameScript>();
		game.NextLevel = "cap1game2";
		game.die();
		Host.Run(0.2f);
		Assert.Equal("GameOutro", Host.Scene);
		Game.Click("Outro");
		Assert.Equal("cap1game2", Host.Scene);

		new GameObject("Game").AddComponent<ComicBookGameScript>().die();
		Host.Run(0.2f);
		Game.Click("Outro");
		Assert.Equal("Interface", Host.Scene);
	}
}
