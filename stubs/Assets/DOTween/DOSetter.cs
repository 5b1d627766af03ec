// Stand-in for DOTween's DOSetter (DG.Tweening.Core): writes the value a tween changes.
namespace DG.Tweening.Core
{
	public delegate void DOSetter<in T>(T pNewValue);
}
