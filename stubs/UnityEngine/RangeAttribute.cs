// Stand-in for Unity's RangeAttribute: a field's slider limits in the Inspector; an editor hint, no
// effect here.
namespace UnityEngine
{
	public sealed class RangeAttribute : System.Attribute
	{
		public RangeAttribute(float min, float max) { }
	}
}
