namespace EduUtils.Interface
{
	using EduUtils.Events;
	using UnityEngine;

	/// <summary>
	/// The Interface scene's start: it knows whether the game is owned and shows the buy box for the
	/// items that are not.
	/// </summary>
	public class MainInterface : MonoBehaviour
	{
		/// <summary>Whether the whole game is owned; no purchase is made here, so it stays false.</summary>
		public static bool ownsGame;

		/// <summary>The box offering the game for sale, hidden until a locked item is clicked.</summary>
		public GameObject buyBox;

		public void showBuyBox(GameObject target, MouseEventType type)
		{
			buyBox.SetActive(true);
		}
	}
}
