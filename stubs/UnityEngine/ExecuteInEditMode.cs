// Stand-in for Unity's ExecuteInEditMode: lets a script run in the editor outside Play mode; there is
// no editor here, so no effect.
namespace UnityEngine
{
	public sealed class ExecuteInEditMode : System.Attribute
	{
	}
}
