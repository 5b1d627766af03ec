// Stand-in for DOTween's Ease (DG.Tweening): how a tween's value moves from start to end.
namespace DG.Tweening
{
	public enum Ease { Linear, OutQuad, OutBack, InOutBack, OutBounce }
}
