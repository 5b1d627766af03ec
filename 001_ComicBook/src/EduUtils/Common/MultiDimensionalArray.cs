/*
 * Fixed-size serializable wrapper over one flat array, giving indexing, a length and enumeration.
 */
namespace EduUtils.Common
{
	using UnityEngine;
	using System.Collections;
	
	[System.Serializable]
	public class MultiDimensionalArray<T> : IEnumerable {
		public T[] elements;
		
		public MultiDimensionalArray(int size){
			this.elements = new T[size];
		}
		
		public int Length{
			get{ return elements.Length; }
		}
		
		public T this [int index]{
			get{
				try{
					return elements[index];
				} catch (System.IndexOutOfRangeException ex){
					// Rethrows with the failing index appended to the message.
					throw new System.IndexOutOfRangeException(ex.Message + "(" + index + ")");
				}
			}
			set{ elements[index] = value; }
		}
		
		/// <summary>
		/// Yields each element in index order through the indexer.
		/// </summary>
		public IEnumerator GetEnumerator(){
			for( int i = 0; i < this.Length; ++ i ){
				yield return this[i];
			}
		}
	}
}
