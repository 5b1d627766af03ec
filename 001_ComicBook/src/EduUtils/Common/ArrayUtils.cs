/*
 * Shuffles arrays and lists in place, and compares, intersects, joins and prints arrays. Each
 * shuffle records its swap targets in the shared static lastOrder, so a later randomizeSameOrder
 * or randomizeListSameOrder call replays the same swaps on another collection of equal length.
 */
namespace EduUtils.Common {
	using UnityEngine;
	using System;
	using System.Collections.Generic;

	public class ArrayUtils {

		/// <summary>
		/// Written by whichever of randomize or randomizeList ran last and read by both same-order
		/// methods; it holds swap targets, not final positions.
		/// </summary>
		public static int[] lastOrder;

		/**
		* Randomizes given 
		*/
		public static void randomize<T>( ref T[] arrToRandomize)
		{
			// Step i swaps element i with a random index from i on, which may be i itself. For
			// example, lastOrder {1,1,2} turns {a,b,c} into {b,a,c}.
			lastOrder = new int[arrToRandomize.Length];
			for( int i = 0; i < arrToRandomize.Length; ++ i )
			{
				T tmp = arrToRandomize[i];
				// Unity's integer Random.Range excludes its upper bound, so rndIndex lies between
				// i and Length - 1.
				int rndIndex = UnityEngine.Random.Range(i, arrToRandomize.Length);
				lastOrder[i] = rndIndex;
				arrToRandomize[i] = arrToRandomize[rndIndex];
				arrToRandomize[rndIndex] = tmp;
			}
		}

		/// <summary>
		/// Uses the same swap loop and the same lastOrder as randomize, so a list shuffle can be
		/// replayed on an array of equal length and an array shuffle on a list.
		/// </summary>
		public static void randomizeList<T>( ref List<T> listToRandomize)
		{
			lastOrder = new int[listToRandomize.Count];
			for( int i = 0; i < listToRandomize.Count; ++ i )
			{
				T tmp = listToRandomize[i];
				int rndIndex = UnityEngine.Random.Range(i, listToRandomize.Count);
				lastOrder[i] = rndIndex;
				listToRandomize[i] = listToRandomize[rndIndex];
				listToRandomize[rndIndex] = tmp;
			}
		}

		/**
		* Randomizes given array in the array randomized last time.
		* does not work with multiple arrays, only with single array.
		*/
		public static void randomizeSameOrder<T>( ref T[] arrToRandomize)
		{
			if( lastOrder == null )
			{
				throw new Exception("You need to use randomize first to use randomizeSameOrder!");
			}

			if( lastOrder.Length != arrToRandomize.Length )
			{
				throw new Exception("The given array needs to be same length as previously randomized array!");
			}

			// Swaps must run in the same ascending order as in the shuffle, since each target
			// refers to positions after the earlier swaps.
			for( int i = 0; i < arrToRandomize.Length; ++ i )
			{
				T tmp = arrToRandomize[i];
				int rndIndex = lastOrder[i];
				lastOrder[i] = rndIndex;
				arrToRandomize[i] = arrToRandomize[rndIndex];
				arrToRandomize[rndIndex] = tmp;
			}
		}

		public static void randomizeListSameOrder<T>( ref List<T> listToRandomize)
		{
			if( lastOrder == null )
			{
				throw new Exception("You need to use randomize first to use randomizeListSameOrder!");
			}

			if( lastOrder.Length != listToRandomize.Count)
			{
				throw new Exception("The given list needs to be same length as previously randomized list!");
			}

			for( int i = 0; i < listToRandomize.Count; ++ i )
			{
				T tmp = listToRandomize[i];
				int rndIndex = lastOrder[i];
				lastOrder[i] = rndIndex;
				listToRandomize[i] = listToRandomize[rndIndex];
				listToRandomize[rndIndex] = tmp;
			}
		}

		/**
		* Helper function for logging an array.
		*/
		public static void printArray<T>( T[] arrToPrint)
		{
			Debug.Log( ArrayToString(arrToPrint) );

		}

		public static void printList<T>( List<T> arrToPrint)
		{
			Debug.Log( ArrayToString(arrToPrint.ToArray()) );

		}

		/// <summary>
		/// Checks equal length and that each element of array1 occurs in array2; counts are not
		/// compared, so {a,a,b} and {a,b,b} give true.
		/// </summary>
		public static bool compareArrays<T>( T[] array1, T[] array2 ){
			if( array1.Length != array2.Length ){
				return false;
			}
			for( int i = 0; i < array1.Length; ++ i ){
				if( Array.IndexOf<T>( array2, array1[i] ) == -1 ){
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Compares position by position with the default equality comparer, so order matters.
		/// </summary>
		public static bool compareOrderedArrays<T>( T[] array1, T[] array2 ){
			if( array1.Length != array2.Length ){
				return false;
			}
			for( int i = 0; i < array1.Length; ++ i ){
				if( !EqualityComparer<T>.Default.Equals(array1[i], array2[i]) ){
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Keeps array1's order and repeats; for example, {1,1,2} and {1,3} give {1,1}.
		/// </summary>
		public static List<T> getCommonElements<T>( T[] array1, T[] array2 ){
			List<T> returnList = new List<T>();
			for( int i = 0; i < array1.Length; ++ i ){
				if( Array.IndexOf<T>( array2, array1[i] ) != -1 ){
					returnList.Add(array1[i]);
				}
			}
			return returnList;
		}

		public static string ArrayToString<T>( T[] array ){
			return ArrayToString<T>(array, ",");
		}

		/// <summary>
		/// Converts each element with ToString before joining; an empty array gives an empty
		/// string.
		/// </summary>
		public static string ArrayToString<T>( T[] array, string separator ){
			string[] strArr = new string[array.Length];
			for( int i = 0; i < array.Length; ++ i ){
				strArr[i] = array[i].ToString();
			}
			return String.Join(separator, strArr);
		}

		public static bool hasDuplicates<T>( T[] array ){
			for( int i = 0; i < array.Length; ++ i ){
				for( int j = i + 1; j < array.Length; ++ j ){
					if( i != j ){
						if( EqualityComparer<T>.Default.Equals(array[i], array[j]) ){
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// The result holds array1's elements followed by array2's.
		/// </summary>
		public static T[] Concat<T>( T[] array1, T[] array2 ){
			List<T> list = new List<T>();
			list.AddRange(array1);
			list.AddRange(array2);
			return list.ToArray();
		}

	}
}
