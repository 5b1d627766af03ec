// Stand-in for Unity's TooltipAttribute: a field's hover text in the Inspector; an editor hint, no effect here.
namespace UnityEngine
{
	public sealed class TooltipAttribute : System.Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}
}
