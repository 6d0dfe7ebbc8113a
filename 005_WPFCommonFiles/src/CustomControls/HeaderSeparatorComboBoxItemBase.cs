/*
 * Wraps strings as combo box items that can also be flagged as headers or separators.
 */
using System.Collections.Generic;
using System.Linq;

namespace WPFCommonFiles.CustomControls
{
   public class HeaderSeparatorComboBoxItemBase
   {
      public static IEnumerable<HeaderSeparatorComboBoxItemBase> GetHeaderSeparatorForStrings(IEnumerable<string> strings)
      {
         // Deferred: each enumeration builds new items, with both flags false.
         return strings.Select(s => new HeaderSeparatorComboBoxItemBase() { stringVal = s });
      }

      public bool IsHeader { get; set; }
      public bool IsSeparator { get; set; }
      public string stringVal { get; set; }
   }
}
