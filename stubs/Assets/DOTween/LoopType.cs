// Stand-in for DOTween's LoopType (DG.Tweening): each loop starts over (Restart) or goes back (Yoyo).
namespace DG.Tweening
{
	public enum LoopType { Restart, Yoyo }
}
