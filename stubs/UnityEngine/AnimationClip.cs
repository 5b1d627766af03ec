// Stand-in for Unity's AnimationClip: a legacy animation of a given length; there are no curves.
namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		/// <summary>Seconds the clip lasts at speed 1 (settable here, so a scene setup can give one).</summary>
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}
}
