using System;
using System.Collections.Generic;
using WPFSharedFiles.DataTypes;

namespace WPFSharedFiles.Extensions
{
   public static class IListExtension
   {
      public static void AddRange<T>(this IList<T> thisList, params IEnumerable<T> items)
      {
         if (thisList.IsReadOnly)
         {
            // This is checked before anything is added, so a read-only list is left untouched.
            throw new NotSupportedException("You cannot add items to a read-only collection.");
         }

         // check for more efficient AddRange implementations
         var list = thisList as List<T>;
         if (list != null)
         {
            // List.AddRange adds the items as one batch rather than one at a time.
            list.AddRange(items);
         }
         else
         {
            var observableRangeCollection = thisList as ObservableRangeCollection<T>;
            if (observableRangeCollection != null)
            {
               // The range method is used so the collection can handle the added items as one
               // batch.
               observableRangeCollection.AddRange(items);
            }
            else
            {
               // fall back to O(n^2) implementation if no other AddRange implementation is available
               foreach (var item in items)
               {
                  // Each Add here is a separate call on the list, so an observable list receives
                  // one change per item.
                  thisList.Add(item);
               }
            }
         }
      }

      public static void RemoveRange<T>(this IList<T> thisList, IEnumerable<T> items)
      {
         if (thisList.IsReadOnly)
         {
            throw new NotSupportedException("You cannot remove items to a read-only collection.");
         }

         // check for more efficient RemoveRange implementations
         var observableRangeCollection = thisList as ObservableRangeCollection<T>;
         if (observableRangeCollection != null)
         {
            observableRangeCollection.RemoveRange(items);
         }
         else
         {
            // fall back to O(n^2) implementation if no other RemoveRange implementation is available
            foreach (var item in items)
            {
               // Remove takes out only the first matching item and ignores items that are absent,
               // so duplicates in the list need duplicates in items.
               thisList.Remove(item);
            }
         }
      }
   }
}
