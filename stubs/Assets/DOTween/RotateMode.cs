// Stand-in for DOTween's RotateMode (DG.Tweening): Fast turns the shortest way to the end angles,
// FastBeyond360 turns through the whole difference of the angles.
namespace DG.Tweening
{
	public enum RotateMode { Fast, FastBeyond360 }
}
