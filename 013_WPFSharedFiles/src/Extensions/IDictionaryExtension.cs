/*
 * Copies each entry of additionalItems into thisDictionary with Add.
 */
using System.Collections.Generic;

namespace WPFSharedFiles.Extensions
{
   public static class IDictionaryExtension
   {
      public static void AppendDictionary<TKey, TValue>(this IDictionary<TKey, TValue> thisDictionary, IDictionary<TKey, TValue> additionalItems)
      {
         foreach (KeyValuePair<TKey, TValue> item in additionalItems)
         {
            // On a Dictionary, a duplicate key throws ArgumentException, and entries added before
            // it stay.
            thisDictionary.Add(item.Key, item.Value);
         }
      }
   }
}
