/*
 * Serializable holder for a generic array, usable as a Unity field.
 */
namespace EduUtils.Common
{
	using UnityEngine;

	[System.Serializable]
	public class ArrayWrapper<T>
	{
		[SerializeField]
		public T[] Items;
	}
}
