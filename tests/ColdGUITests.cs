// ColdGUI, as a game sets it up: GameObjects under a GUIRoot, drawn by the stand-in's OnGUI pass and
// clicked at the screen point where they are drawn.
using System.Collections.Generic;
using System.Linq;
using ALVITIA.Apex.ColdGUI;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test, so the constructor's Host.Reset gives every test an
/// empty world and a fresh full-screen root.
/// </summary>
public class ColdGUITests
{
	GUIRoot root;

	public ColdGUITests()
	{
		Host.Reset();
		Host.Echo = false;
		root = new GameObject("Root").AddComponent<GUIRoot>();
		root.UsingFullScreen = true;
	}

	static T Add<T>(Component parent, float x, float y, float width, float height) where T : AGUIComponent
	{
		// Each widget's GameObject is named after its type, so several widgets of one kind in a
		// test share a name.
		return Gui.Add<T>(parent, typeof(T).Name, x, y, width, height);
	}

	static Rect Drawn(string kind, string text)
	{
		// Single throws on no match and on more than one, so the kind and text pair must be unique
		// on the screen after the last frame.
		return Host.Screen.Single(d => d.Kind == kind && d.Text == text).Rect;
	}

	static Vector2 At(string button)
	{
		Rect r = Drawn("Button", button);
		// Buttons are located by the top-left corner of their drawn rect, not by their centre.
		return new Vector2(r.x, r.y);
	}

	static GUIButton Button(Component parent, string label, float x, float y)
	{
		GUIButton button = Add<GUIButton>(parent, x, y, 100, 30);
		button.Label = label;
		return button;
	}

	// ------------------------------------------------------------------ roots and layouts

	[Theory]
	[InlineData(ColdGUIScaleMode.NoScale, 266, 138, 100, 30)]
	[InlineData(ColdGUIScaleMode.StretchToFill, 20, 15, 200, 45)]
	[InlineData(ColdGUIScaleMode.ScaleAndCrop, 20, -108, 200, 60)]
	[InlineData(ColdGUIScaleMode.ScaleToFit, 143, 15, 150, 45)]
	public void RootDrawsItsTreeScaledToTheScreenInEachScaleMode(ColdGUIScaleMode mode, float x, float y, float width, float height)
	{
		// The expected rects fit a 1024×768 screen and a 512×512 root with a 100×30 button at (10,
		// 10). NoScale centres the root: x = 256 + 10, y = 128 + 10. StretchToFill scales by 2
		// across and 1.5 down. ScaleAndCrop takes the larger factor, 2, and centres 1024 of height
		// in 768: y = -128 + 20 = -108. ScaleToFit takes the smaller factor, 1.5, and centres 768
		// of width: x = 128 + 15 = 143.
		root.UsingFullScreen = false;
		root.Width = 512;
		root.Height = 512;
		root.GUIScaleMode = mode;
		Button(root, "OK", 10, 10);

		Host.Frame();

		Rect r = Drawn("Button", "OK");
		Assert.Equal(new Rect(x, y, width, height), new Rect(Mathf.Round(r.x), Mathf.Round(r.y), Mathf.Round(r.width), Mathf.Round(r.height)));
	}

	[Fact]
	public void ScaleToFitFillsTheSpareWidthWithBorderBars()
	{
		root.UsingFullScreen = false;
		root.Width = 512;
		root.Height = 512;
		root.GUIScaleMode = ColdGUIScaleMode.ScaleToFit;
		root.DrawBorders = true;

		Host.Frame();

		// With factor 1.5 the 512-wide root fills 768 of 1024, leaving a 128-wide bar on each
		// side. One bar ends at 128 and starts left of 0, and the other starts at 896. The .01
		// tolerates rounding.
		List<Rect> bars = Host.Screen.Where(d => d.Kind == "Image").Select(d => d.Rect).ToList();
		Assert.Equal(2, bars.Count);
		Assert.Contains(bars, b => b.xMax <= 128.01f && b.xMin < 0);
		Assert.Contains(bars, b => b.xMin >= 895.99f);
	}

	[Theory]
	[InlineData(512, 768, 256, 768)]
	[InlineData(1024, 384, 1024, 192)]
	public void NoScaleFillsTheSpareWidthOrHeightWithBorderBars(float width, float height, float barWidth, float barHeight)
	{
		root.UsingFullScreen = false;
		root.Width = width;
		root.Height = height;
		root.GUIScaleMode = ColdGUIScaleMode.NoScale;
		root.DrawBorders = true;

		Host.Frame();

		// The 512×768 case leaves 512 spare across, split into two 256×768 bars. The 1024×384 case
		// leaves 384 spare down, split into two 1024×192 bars.
		Assert.Equal(2, Host.Screen.Count(d => d.Kind == "Image" && d.Rect.width == barWidth && d.Rect.height == barHeight));
	}

	[Fact]
	public void LayoutsPlaceChildrenWithTheirGaps()
	{
		GUIGroup row = Add<GUIGroup>(root, 0, 0, 500, 100);
		GUILayoutHorizontal horizontal = row.gameObject.AddComponent<GUILayoutHorizontal>();
		horizontal.Gap = 5;
		row.Layout = horizontal;
		Button(row, "a", 0, 0).Order = 0;
		Button(row, "b", 0, 0).Order = 1;

		GUIGroup column = Add<GUIGroup>(root, 0, 200, 500, 200);
		GUILayoutVertical vertical = column.gameObject.AddComponent<GUILayoutVertical>();
		vertical.Gap = 10;
		column.Layout = vertical;
		Button(column, "c", 0, 0).Order = 0;
		Button(column, "d", 0, 0).Order = 1;

		GUIGroup tiles = Add<GUIGroup>(root, 0, 500, 250, 200);
		tiles.LayoutType = GUILayoutType.GUILayoutTile;
		((GUILayoutTile)tiles.Layout).HorizontalGap = 20;
		((GUILayoutTile)tiles.Layout).VerticalGap = 7;
		for (int i = 0; i < 3; i++) Button(tiles, "t" + i, 0, 0).Order = i;

		GUIGroup basic = Add<GUIGroup>(root, 600, 0, 300, 300);
		Button(basic, "e", 40, 50);

		Host.Frame();

		Assert.Equal(new Vector2(0, 0), At("a"));
		// The buttons are 100 wide, and the horizontal layout adds a gap of 5, so b starts at 105.
		Assert.Equal(new Vector2(105, 0), At("b"));
		Assert.Equal(new Vector2(0, 200), At("c"));
		// The button height of 30 plus a gap of 10 puts d at 200 + 40.
		Assert.Equal(new Vector2(0, 240), At("d"));
		Assert.Equal(new Vector2(0, 500), At("t0"));
		// t1 sits at 100 + 20. A third 100-wide tile would need 340 of the group's 250 width, so
		// t2 wraps to the next row at 500 + 30 + 7 = 537.
		Assert.Equal(new Vector2(120, 500), At("t1"));
		Assert.Equal(new Vector2(0, 537), At("t2"));
		// Without a layout, a child keeps its own position offset by the group's: 600 + 40.
		Assert.Equal(new Vector2(640, 50), At("e"));
	}

	[Fact]
	public void RelativeSizesFollowTheParentAndOverflowGetsAScrollView()
	{
		GUIGroup group = Add<GUIGroup>(root, 100, 100, 400, 200);
		GUIButton half = Button(group, "half", 0, 0);
		half.RelativeWidth = true;
		half.RelativeX = true;
		half.UpdateValueChanges();
		// A 100-wide button in a 400-wide group becomes 100 / 400 = 0.25 once its width is
		// switched to relative and the change is applied.
		Assert.Equal(0.25f, half.Width);
		half.Width = 0.5f;
		half.TranslateX = 0.25f;

		Host.Frame();
		// A width of 0.5 gives 200, and TranslateX 0.25 gives 100 inside the group, so the button
		// is drawn at 100 + 100.
		Assert.Equal(new Rect(200, 100, 200, 30), Drawn("Button", "half"));
		Assert.Single(Host.Screen, d => d.Kind == "ScrollView");

		Button(group, "below", 0, 250);
		Host.Frame();
		// A child at y = 250 passes the group's height of 200, so a scroll view covering the
		// group's own rect is drawn.
		Assert.Contains(Host.Screen, d => d.Kind == "ScrollView" && d.Rect == new Rect(100, 100, 400, 200));
	}

	[Fact]
	public void AChildWiderThanItsGroupOnBothSidesIsStillDrawn()
	{
		GUIGroup group = Add<GUIGroup>(root, 100, 100, 200, 100);
		Button(group, "wide", -50, 10).Width = 300;

		Host.Frame();

		// The child spans x = 50 to 350 against a group from 100 to 300. It sticks out on both
		// sides yet is still drawn.
		Assert.Contains(Host.Screen, d => d.Kind == "Button" && d.Text == "wide");
	}

	// ------------------------------------------------------------------ widgets

	[Fact]
	public void WidgetsRaiseTheirEventsWhenUsed()
	{
		List<string> events = new List<string>();
		GUIButton button = Button(root, "OK", 10, 10);
		button.ButtonDelegate += sender => events.Add("click");
		GUICheckBox check = Add<GUICheckBox>(root, 10, 50, 100, 30);
		check.Label = "agree";
		check.ToggleDelegate += (sender, on) => events.Add("toggle " + on);
		GUISlider slider = Add<GUISlider>(root, 10, 90, 200, 30);
		slider.MaxValue = 10;
		slider.SliderDelegate += (sender, value) => events.Add("slider " + value);
		GUITextField text = Add<GUITextField>(root, 10, 130, 200, 30);
		text.InputDelegate += (sender, value) => events.Add("text " + value);
		GUITextField password = Add<GUITextField>(root, 10, 170, 200, 30);
		// DisplayAsPassword is set through reflection. MaxChars 2 makes the later "abc" stop at
		// two characters.
		typeof(GUITextField).GetProperty("DisplayAsPassword").SetValue(password, true);
		password.MaxChars = 2;
		password.InputDelegate += (sender, value) => events.Add("password " + value);
		Host.Frame();

		Host.ClickText("OK"); Host.Frame();
		// An unticked check box is drawn with the "[ ] " prefix before its label, and the click is
		// found by that text.
		Host.ClickText("[ ] agree"); Host.Frame();
		Host.Click(160, 105); Host.Frame();
		Host.Click(50, 145); Host.Frame();
		Host.Type("hi"); Host.Frame();
		Host.Click(50, 185); Host.Frame();
		Host.Type("abc"); Host.Frame();

		// The slider starts at x = 10 and is 200 wide, so a click at 160 gives (160 - 10) / 200 ×
		// 10 = 7.5. Each typed character raises its own event with the whole text so far.
		Assert.Equal(new[] { "click", "toggle True", "slider 7.5", "text h", "text hi", "password a", "password ab" }, events);
		Assert.Contains(Host.Screen, d => d.Kind == "PasswordField" && d.Text == "**");
	}

	[Fact]
	public void HiddenOrDisabledWidgetsDoNotReact()
	{
		int clicks = 0;
		GUIGroup group = Add<GUIGroup>(root, 0, 0, 300, 300);
		Button(group, "OK", 10, 10).ButtonDelegate += sender => clicks++;
		Host.Frame();
		// The rect is kept from the visible frame, because later frames either don't draw the
		// button or draw it disabled.
		Rect where = Drawn("Button", "OK");

		group.Visible = false;
		Host.Frame();
		Assert.DoesNotContain(Host.Screen, d => d.Text == "OK");
		// A click at the remembered place hits nothing while the group is hidden.
		Host.Click(where.center.x, where.center.y); Host.Frame();

		group.Visible = true;
		group.Enabled = false;
		Host.Frame();
		// A disabled group still draws its children, marked as not enabled, but clicks on them do
		// nothing.
		Assert.False(Host.Screen.Single(d => d.Text == "OK").Enabled);
		Host.Click(where.center.x, where.center.y); Host.Frame();

		Assert.Equal(0, clicks);
	}

	// ------------------------------------------------------------------ selection grid

	[Fact]
	public void SelectionGridKeepsExactlyOneItemSelected()
	{
		GUISelectionGrid grid = Add<GUISelectionGrid>(root, 0, 0, 400, 400);
		grid.LayoutType = GUILayoutType.GUILayoutHorizontal;
		List<IGUIComponent> selected = new List<IGUIComponent>();
		grid.SelectedDelegate += sender => selected.Add(sender);
		IGUIGridItem first = grid.AddGridItem();
		IGUIGridItem second = grid.AddGridItem();
		IGUIGridItem third = grid.AddGridItem();
		// The first item added is selected at once, before any frame or click.
		Assert.Equal(new[] { first }, selected);
		Host.Frame();

		// The second drawn button is the second grid item, since the horizontal layout lays the
		// items out in the order they were added.
		Rect secondRect = Host.Screen.Where(d => d.Kind == "Button").ElementAt(1).Rect;
		Host.Click(secondRect.center.x, secondRect.center.y);
		Host.Frame();

		Assert.Equal(new[] { first, second }, selected);
		// Selecting the second item clears the first, so exactly one stays selected.
		Assert.Equal(new[] { false, true, false }, new[] { first.Selected, second.Selected, third.Selected });
		Assert.Equal(new Vector2(40, 0), new Vector2(secondRect.x, secondRect.y));
	}

	// ------------------------------------------------------------------ templates

	static IGUITemplate Template(string type, string property, object value)
	{
		GUITemplate template = new GUITemplate();
		template.ComponentType = type;
		template.AddProperty(property, value);
		return template;
	}

	[Fact]
	public void TemplatesBuildATreeAndTemplateListsAddAndRemoveComponents()
	{
		IGUITemplate group = Template("GUIGroup", "Width", 300f);
		group.AddProperty("Height", 300f);
		IGUITemplate button = Template("GUIButton", "Label", "built");
		button.AddProperty("Width", 100f);
		button.AddProperty("Height", 30f);
		group.ChildTemplates.Add(button);
		GUITemplate unknown = new GUITemplate();
		unknown.ComponentType = "GUIUnknown";
		group.ChildTemplates.Add(unknown);
		SGUITemplateUtilities.BuildComponentFromTemplate(group, root.transform);
		Host.Frame();
		Assert.Contains(Host.Screen, d => d.Kind == "Button" && d.Text == "built");
		// The GUIUnknown child template stops neither the build nor the known sibling, which
		// becomes child 0.
		Assert.Equal("GUIButton", group.ReferencedObject.GetChild(0).name);

		IGUITemplate copy = SGUITemplateUtilities.BuildTemplateFromComponent(group.ReferencedObject.GetComponent<GUIGroup>());
		// Building a template back from the built group carries the child button's Label property
		// along.
		Assert.Equal("built", copy.ChildTemplates[0].PropertyDictionary["Label"]);

		GUIDataGroup data = Add<GUIDataGroup>(root, 400, 0, 300, 300);
		IGUITemplate a = Template("GUILabel", "Text", "A"), b = Template("GUILabel", "Text", "B"), c = Template("GUILabel", "Text", "C");
		data.TemplateList = new GUITemplateList { a, b };
		Host.Frame();
		Assert.Equal(new[] { "A", "B" }, Host.Screen.Where(d => d.Kind == "Label").Select(d => d.Text).OrderBy(t => t));

		data.TemplateList = new GUITemplateList { b, c };
		Host.Frame();
		Host.Frame();
		Assert.Equal(new[] { "B", "C" }, Host.Screen.Where(d => d.Kind == "Label").Select(d => d.Text).OrderBy(t => t));
		// Assigning a new list replaces the drawn labels. A drops out, B stays and C appears, and
		// the property returns the new list.
		Assert.Equal(new[] { b, c }, data.TemplateList);

		GUIDataSelectionGrid grid = Add<GUIDataSelectionGrid>(root, 0, 400, 300, 300);
		grid.TemplateList = new GUITemplateList { Template("GUIGridItem", "Width", 0.2f) };
		// The selection grid builds one child for its single grid-item template.
		Assert.Single(grid.Children);
	}

	// ------------------------------------------------------------------ rules

	[Fact]
	public void ChildrenAreDrawnInOrderOfTheirOrder()
	{
		Button(root, "second", 0, 0).Order = 2;
		Button(root, "first", 0, 100).Order = 1;
		Host.Frame();
		// Drawing follows Order, not creation, so "first" (Order 1) comes before "second", which
		// was added earlier.
		Assert.Equal(new[] { "first", "second" }, Host.Screen.Where(d => d.Kind == "Button").Select(d => d.Text));
	}

	[Fact]
	public void StylesComeFromTheNearestSkinAndCustomStylesByNameOrElementIndex()
	{
		GUISkin skin = ScriptableObject.CreateInstance<GUISkin>();
		GUIStyle big = new GUIStyle { name = "Big" }, other = new GUIStyle { name = "Other" };
		skin.customStyles = new[] { big, other };
		GUIGroup group = Add<GUIGroup>(root, 0, 0, 100, 100);
		group.Skin = skin;
		GUIButton button = Button(group, "x", 0, 0);

		Assert.Same(skin.button, button.Style);
		button.CustomStyleName = "Big";
		// A custom style name is looked up among the nearest skin's customStyles, here the group's
		// skin.
		Assert.Same(big, button.Style);
		button.CustomStyleName = "Element 1";
		// "Element N" picks customStyles by zero-based index, so "Element 1" gives the second
		// style.
		Assert.Same(other, button.Style);
		button.CustomStyleName = "Missing";
		Assert.Same(skin.button, button.Style);
		// An unknown name falls back to the skin's own style for the widget kind. A root with no
		// skin set uses GUI.skin.
		Assert.Same(GUI.skin, root.Skin);
	}

	[Fact]
	public void AComponentOutsideAContainerStandsAloneAndConvertsAgainstTheScreen()
	{
		GUIButton loose = Add<GUIButton>(new GameObject("Holder").transform, 256, 0, 512, 30);
		Assert.DoesNotContain(Host.Log, line => line.StartsWith("Exception"));

		loose.RelativeX = true;
		loose.RelativeWidth = true;
		loose.UpdateValueChanges();
		// Outside a GUIRoot, relative values are measured against the screen. On a 1024-wide
		// screen, 256 becomes 0.25 and 512 becomes 0.5.
		Assert.Equal(new Vector2(0.25f, 0.5f), new Vector2(loose.TranslateX, loose.Width));
		// The absolute rect is unchanged by the switch to relative values.
		Assert.Equal(new Rect(256, 0, 512, 30), loose.GetComponentSize());
	}

	[Fact]
	public void AScrollBarSkinIsPutBackOnceItsContainerIsDrawn()
	{
		GUISkin bars = ScriptableObject.CreateInstance<GUISkin>();
		root.forceNoScroll = true;
		GUIGroup group = Add<GUIGroup>(root, 0, 0, 100, 100);
		group.ScrollBarSkin = bars;
		Button(group, "below", 0, 150);
		GUIButton after = Button(root, "after", 200, 0);
		after.Order = 1;

		Host.Frame();

		// The group's content overflows, and its scroll bar skin applies while the group is drawn.
		// The "after" button, with Order 1, is drawn later and must not pick up that skin's button
		// style.
		Assert.NotSame(bars.button, after.Style);
	}

	[Fact]
	public void PivotAndScaleShiftTheTranslatedPosition()
	{
		GUIGroup group = Add<GUIGroup>(root, 0, 0, 600, 300);
		GUIButton button = Add<GUIButton>(group, 400, 100, 200, 100);
		button.PivotPoint = new Vector2(0.5f, 0.5f);
		// Pivot (0.5, 0.5) shifts the 200×100 button back by half its size: x = 400 - 100 = 300, y
		// = 100 - 50 = 50.
		Assert.Equal(new Rect(300, 50, 200, 100), button.GetComponentSize());

		button.ScaleX = 2;
		// ScaleX 2 doubles the width to 400, and the pivot shift across becomes 200, so x = 600.
		Assert.Equal(new Rect(600, 50, 400, 100), button.GetComponentSize());

		button.RelativeHeight = true;
		button.Height = 0.5f;
		// A relative height of 0.5 against the group's 300 gives 150.
		Assert.Equal(150f, button.AbsoluteHeight());
	}
}
