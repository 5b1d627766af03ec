// Stand-in for Unity's SerializeFieldAttribute: an editor hint; no effect here.
namespace UnityEngine
{
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class SerializeFieldAttribute : System.Attribute
	{
	}
}
