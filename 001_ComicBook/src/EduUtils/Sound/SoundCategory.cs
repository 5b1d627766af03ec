namespace EduUtils.Sound
{
	/// <summary>The sound layers by kind: effects and voices.</summary>
	public enum SoundCategory { SFX, VOICE }
}
