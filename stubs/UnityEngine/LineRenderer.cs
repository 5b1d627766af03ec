// Stand-in for Unity's LineRenderer: a line through points; nothing is drawn, the points are kept.
namespace UnityEngine
{
	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[2];

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0) return;
			Vector3[] copy = new Vector3[System.Math.Max(points.Length, index + 1)];
			points.CopyTo(copy, 0);
			copy[index] = position;
			points = copy;
		}
	}
}
