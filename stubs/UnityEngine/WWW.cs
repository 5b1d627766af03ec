// Stand-in for Unity's WWW: a web request.
namespace UnityEngine
{
	public class WWW
	{
		public bool isDone { get { return true; } }
	}
}
