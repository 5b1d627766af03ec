// The comic scenes, played by ComicBookScene: "Intro1" (it ends on the Interface) and each chapter's
// scenes capNscene1 and capNscene2 (they end through ComicBookJumper on the chapter's next scene).
// Each has a close button ("closebtn") and slides of actions set as the editor set them: an action's
// Index is its place in its slide, and the actions that start together share a skip group, the last
// of them waiting to finish. A chapter's second scene ends with a question: tap the fruit the
// question shows. Pictures and sounds are blank placeholders.
using ComicBook;
using ComicBook.Actions;
using UnityEngine;

public static class ComicScenes
{
	public static void Register()
	{
		Host.RegisterScene("Intro1", () => Build("Interface", false));
		for (int i = 1; i <= 10; i++) {
			Host.RegisterScene("cap" + i + "scene1", () => Build("", false));
			Host.RegisterScene("cap" + i + "scene2", () => Build("", true));
		}
	}

	static void Build(string nextScene, bool question)
	{
		Sprites.MainCamera();
		GameObject comic = new GameObject("ComicBook");
		ComicBookScene scene = comic.AddComponent<ComicBookScene>();
		scene.nextScene = nextScene;
		comic.AddComponent<ComicBookJumper>();
		Sprites.Button("closebtn", 984, 40, 60, 60).gameObject.AddComponent<ComicBookCloseButton>();

		// The first panel fades in as the hero walks in; the hero speaks; the hero turns and grows.
		ComicBookSlide first = Slide(comic, "Slide1");
		FadeAction fade = Add<FadeAction>(first, "Panel1 fades in", 0, false);
		fade.GameObjectToFade = Sprites.Picture("Panel1", 300, 384, 500, 600);
		fade.LengthPerLoop = 1f;
		fade.delayBeforeStart = 0f;
		Transform hero = Sprites.Picture("Hero", 300, 500, 120, 160).transform;
		Tween<MoveAction>(first, "Hero walks in", 0, hero, Sprites.At(100, 500), Sprites.At(300, 500), 2f);
		SoundAction voice = Add<SoundAction>(first, "Hero speaks", 1, true);
		voice.audioClip = Scenes.Clip("hero_voice", 1.5f);
		Tween<RotateAction>(first, "Hero turns", 2, hero, Vector3.zero, new Vector3(0, 0, 30), 1f).WaitToFinishBeforeNextAction = false;
		Tween<ScaleAction>(first, "Hero grows", 2, hero, Vector3.one, Vector3.one * 1.5f, 1f);

		// The second panel shows and shakes, then a pause.
		ComicBookSlide second = Slide(comic, "Slide2");
		SpriteRenderer panel2 = Sprites.Picture("Panel2", 724, 384, 500, 600);
		panel2.gameObject.SetActive(false);
		ActivateGOAction show = Add<ActivateGOAction>(second, "Panel2 shows", 0, true);
		show.target = panel2.gameObject;
		ShakeAction shake = Add<ShakeAction>(second, "Panel2 shakes", 1, true);
		shake.GameObjectToAnimate = panel2.transform;
		shake.shakeAmmount = new Vector3(0.2f, 0.2f, 0f);
		shake.LengthPerLoop = 1f;
		shake.delayBeforeStart = 0f;
		Add<WaitAction>(second, "Pause", 2, true).Length = 1f;

		scene.allSlides = question ? new[] { first, second, Question(comic) } : new[] { first, second };
	}

	/// <summary>A slide showing the question's fruit and three fruits to tap; a wrong one fades.</summary>
	static ComicBookSlide Question(GameObject comic)
	{
		ComicBookSlide slide = Slide(comic, "Slide3");
		GameObject panel = new GameObject("Panel3");
		panel.SetActive(false);
		Add<ActivateGOAction>(slide, "Panel3 shows", 0, true).target = panel;
		string[] fruits = { "apple", "pear", "plum" };
		QuestionAction question = Add<QuestionAction>(slide, "Which fruit?", 1, true);
		question.allSpritesCanBeCorrect = true;
		question.questionDisplay = Sprites.Picture("Question", 512, 200, 300, 150, panel.transform);
		question.optionDisplays = new SpriteRenderer[3];
		question.ClickArea = new Collider2D[3];
		question.options = new Sprite[3];
		question.questionSprites = new Sprite[3];
		for (int i = 0; i < 3; i++) {
			question.optionDisplays[i] = Sprites.Button("Option" + (i + 1), 262 + 250 * i, 500, 200, 200, panel.transform);
			question.ClickArea[i] = question.optionDisplays[i].GetComponent<Collider2D>();
			question.options[i] = Sprites.Image(fruits[i], 200, 200);
			question.questionSprites[i] = Sprites.Image("question_" + fruits[i], 300, 150);
		}
		question.ActionOnBadClick = QuestionAction.ActionOnClick.FADE;
		question.BadClickFadeTarget = new Color(0.3f, 0.3f, 0.3f, 0.5f);
		question.actionOnBadClickLength = 0.5f;
		question.badClickSound = Scenes.Clip("wrong");
		Add<SoundAction>(slide, "Well done", 2, true).audioClip = Scenes.Clip("well_done", 1f);
		return slide;
	}

	static ComicBookSlide Slide(GameObject comic, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = comic.transform;
		ComicBookSlide slide = go.AddComponent<ComicBookSlide>();
		slide.actionsHolder = go;
		return slide;
	}

	/// <summary>An action on its own object under its slide, next in the slide's list.</summary>
	static T Add<T>(ComicBookSlide slide, string tag, int skipGroup, bool wait) where T : ComicBookAction
	{
		GameObject go = new GameObject(tag);
		go.transform.parent = slide.transform;
		T action = go.AddComponent<T>();
		action.ActionTag = tag;
		action.SkipGroup = skipGroup;
		action.WaitToFinishBeforeNextAction = wait;
		action.Index = slide.actions.Count;
		slide.actions.Add(action);
		return action;
	}

	static T Tween<T>(ComicBookSlide slide, string tag, int skipGroup, Transform target, Vector3 start, Vector3 end, float length) where T : TransformAction
	{
		T action = Add<T>(slide, tag, skipGroup, true);
		action.GameObjectToAnimate = target;
		action.startVector = start;
		action.endVector = end;
		action.LengthPerLoop = length;
		action.delayBeforeStart = 0f;
		return action;
	}
}
