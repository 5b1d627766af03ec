/*
 * Holds two values of any types in public, mutable fields.
 */
namespace EduUtils.Common {
	using UnityEngine;
	using System;

	public class Tuple<T1, T2>
	{
		public T1 First;
		public T2 Second;

	    public Tuple(T1 first, T2 second)
	    {
	        First = first;
	        Second = second;
	    }
	}

}
