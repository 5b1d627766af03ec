// Stand-in for Unity's Animation: the legacy animation player.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
	}
}
