/*
 * Compares lists element by element, in order; a null on either side, even both, gives false.
 */
using System.Collections.Generic;
using System.Linq;

namespace WPFPropertiesPanel
{
	public static class ListContentComparer
	{
		public static bool IsSameList<T>(IList<T> oldList, IList<T> newList)
		{
			if (oldList == null || newList == null)
			{
				return false;
			}

			return oldList.SequenceEqual(newList);
		}
	}
}
