namespace EduUtils.Events
{
	/// <summary>
	/// What the pointer did on an object. The files name a click, a press and a release in several
	/// spellings; each spelling of one of them is the same value.
	/// </summary>
	public enum MouseEventType
	{
		/// <summary>Pressed and released over the same object.</summary>
		CLICK = 0,
		ON_CLICK = CLICK,
		OnMouseClick = CLICK,
		/// <summary>The left button went down over the object.</summary>
		MOUSE_DOWN = 1,
		MouseDown = MOUSE_DOWN,
		/// <summary>The left button came up over the object.</summary>
		RELEASED = 2
	}
}
