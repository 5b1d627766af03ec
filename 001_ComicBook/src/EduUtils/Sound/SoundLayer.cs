namespace EduUtils.Sound
{
	/// <summary>
	/// A named group of sounds (SFX, VOICE): the sounds of a layer play on the object of that name.
	/// </summary>
	public class SoundLayer
	{
		public readonly string name;

		public SoundLayer(string name)
		{
			this.name = name;
		}
	}
}
