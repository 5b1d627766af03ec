// Stand-in for Unity's AddComponentMenuAttribute: an editor hint; no effect here.
namespace UnityEngine
{
	public sealed class AddComponentMenuAttribute : System.Attribute
	{
		public AddComponentMenuAttribute(string menuName) { }
	}
}
