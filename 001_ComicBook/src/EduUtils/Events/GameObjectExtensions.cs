namespace EduUtils.Events
{
	using UnityEngine;

	public static class GameObjectExtensions
	{
		/// <summary>The object's component of type T, added if it has none.</summary>
		public static T GetOrAddComponent<T>(this GameObject target) where T : Component
		{
			T found = target.GetComponent<T>();
			return found != null ? found : target.AddComponent<T>();
		}
	}
}
