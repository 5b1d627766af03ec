namespace EduUtils.Visual.FadeScreen
{
	/// <summary>Whether a fade screen covers the screen (VISIBLE) or has cleared it (INVISIBLE).</summary>
	public enum FadeState { VISIBLE, INVISIBLE }
}
