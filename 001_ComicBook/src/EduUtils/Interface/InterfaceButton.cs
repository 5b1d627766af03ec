namespace EduUtils.Interface
{
	using UnityEngine;

	/// <summary>The base of the app's own buttons (close, Eduke).</summary>
	public class InterfaceButton : MonoBehaviour
	{
	}
}
