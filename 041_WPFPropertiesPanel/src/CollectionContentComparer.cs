/*
 * Reports whether two sequences hold equal elements in the same order; any null argument counts as
 * different, so two nulls also compare unequal.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WPFPropertiesPanel
{
    public static class CollectionContentComparer
    {
        public static bool IsSameCollection<T>(IEnumerable<T> oldCollection, IEnumerable<T> newCollection)
        {
            if (oldCollection == null || newCollection == null)
            {
                return false;
            }
            return oldCollection.SequenceEqual(newCollection);
        }
    }
}
