/*
 * Copies a slice into a new array, e.g. {1,2,3,4,5}.SubArray(1, 3) gives {2,3,4}; out-of-range
 * arguments throw rather than truncate.
 */
using System;

namespace WPFCommonFiles.Extensions
{
	public static class ArrayExtensions
	{
		public static T[] SubArray<T>(this T[] data, int index, int length)
		{
			T[] result = new T[length];
			Array.Copy(data, index, result, 0, length);
			return result;
		}
	}
}
