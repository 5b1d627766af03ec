// Stand-in for Unity's HeaderAttribute: a heading above fields in the Inspector; an editor hint, no effect here.
namespace UnityEngine
{
	public sealed class HeaderAttribute : System.Attribute
	{
		public HeaderAttribute(string header) { }
	}
}
