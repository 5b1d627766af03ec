// Stand-in for Unity's HideInInspectorAttribute: an editor hint; no effect here.
namespace UnityEngine
{
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class HideInInspectorAttribute : System.Attribute
	{
	}
}
