// Stand-in for Unity's ScaleMode: how DrawTexture fits an image.
namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
}
