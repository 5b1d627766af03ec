// Stand-in for Unity's RequireComponentAttribute: an editor hint; no effect here.
namespace UnityEngine
{
	public sealed class RequireComponentAttribute : System.Attribute
	{
		public RequireComponentAttribute(System.Type requiredComponent) { }
	}
}
