// Stand-in for Unity's WaitForEndOfFrame: resumes a coroutine after the frame's OnGUI pass.
namespace UnityEngine
{
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
