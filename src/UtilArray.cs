/*
 * Shuffles arrays in place using Unity's Random.
 */
using UnityEngine;

public static class UtilArray
{
	/// <summary>
	/// Fisher-Yates, in place.
	/// </summary>
	public static void ShuffleArray<T>(T[] array)
	{
		for (int index = array.Length - 1; index > 0; index--)
		{
			// The upper bound of Range is exclusive, so other can be index itself.
			int other = Random.Range(0, index + 1);
			T item = array[index];
			array[index] = array[other];
			array[other] = item;
		}
	}
}
