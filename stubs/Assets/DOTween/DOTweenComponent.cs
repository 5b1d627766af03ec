// Stand-in for DOTween's DOTweenComponent (DG.Tweening.Core): the hidden object whose Update moves
// the running tweens on.
using UnityEngine;

namespace DG.Tweening.Core
{
	public class DOTweenComponent : MonoBehaviour
	{
		void Update() { DOTween.Step(Time.deltaTime); }
	}
}
