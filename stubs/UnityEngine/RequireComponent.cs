// Stand-in for Unity's RequireComponentAttribute: adding the component adds the one it names first.
namespace UnityEngine
{
	public sealed class RequireComponentAttribute : System.Attribute
	{
		public System.Type requiredType;

		public RequireComponentAttribute(System.Type requiredComponent) { requiredType = requiredComponent; }
	}
}
