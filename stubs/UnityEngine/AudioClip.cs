// Stand-in for Unity's AudioClip: a sound of a given length; there are no samples to hear.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		float seconds;

		AudioClip() { }

		/// <summary>The clip's length in seconds.</summary>
		public float length { get { return seconds; } }

		/// <summary>A clip of lengthSamples samples at frequency samples a second.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name ?? "";
			clip.seconds = frequency > 0 && lengthSamples > 0 ? (float)lengthSamples / frequency : 0f;
			return clip;
		}
	}
}
