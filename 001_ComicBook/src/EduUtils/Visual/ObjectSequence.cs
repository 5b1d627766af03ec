namespace EduUtils.Visual
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Shows one of its object's children at a time (the pictures of an answer, the looks of a
	/// button); child 0 at first.
	/// </summary>
	public class ObjectSequence : MonoBehaviour
	{
		readonly Dictionary<KeyValuePair<uint, Type>, Component> saved = new Dictionary<KeyValuePair<uint, Type>, Component>();

		public uint CurrentChildIndex { get; private set; }

		/// <summary>The children in their order under the object.</summary>
		public GameObject[] children {
			get {
				GameObject[] all = new GameObject[transform.GetChildCount()];
				for (int i = 0; i < all.Length; i++) all[i] = transform.GetChild(i).gameObject;
				return all;
			}
		}

		public GameObject CurrentChild { get { return transform.GetChild((int)CurrentChildIndex).gameObject; } }

		void Awake()
		{
			setCurrentChildIndex(0);
		}

		/// <summary>Shows that child alone.</summary>
		public void setCurrentChildIndex(int index)
		{
			CurrentChildIndex = (uint)index;
			GameObject[] all = children;
			for (int i = 0; i < all.Length; i++) all[i].SetActive(i == index);
		}

		/// <summary>The current child's component of type T, looked up once per child.</summary>
		public T GetCurrentSavedComponent<T>() where T : Component
		{
			KeyValuePair<uint, Type> key = new KeyValuePair<uint, Type>(CurrentChildIndex, typeof(T));
			Component found;
			if (!saved.TryGetValue(key, out found) || found == null) saved[key] = found = CurrentChild.GetComponent<T>();
			return (T)found;
		}
	}
}
