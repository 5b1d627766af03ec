// Stand-in for Unity's AudioSource: plays an AudioClip over game time.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
	}
}
