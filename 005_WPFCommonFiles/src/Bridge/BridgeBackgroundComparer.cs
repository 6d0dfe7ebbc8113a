/*
 * Sorts background identifiers by the Category that BridgeBackgroundFileMap returns for each one.
 * Within a category it sorts by Order, and it uses the identifier text only when both tie.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Animation;

namespace WPFCommonFiles.Bridge
{
    public class BridgeBackgroundComparer : IComparer<string /* Identifier */>
    {
        public int Compare(string x, string y)
        {
            var xCategory = BridgeBackgroundFileMap.LookupBackground(x);
            var yCategory = BridgeBackgroundFileMap.LookupBackground(y);

            var categoryComparison = xCategory.Category.CompareTo(yCategory.Category);
            if (categoryComparison != 0)
            {
                return categoryComparison;
            }

            var priorityComparison = xCategory.Order.CompareTo(yCategory.Order);
            if (priorityComparison != 0)
            {
                return priorityComparison;
            }

            // This case-insensitive tie-break keeps the order stable when two identifiers share
            // both category and order.
            return string.Compare(x, y, StringComparison.OrdinalIgnoreCase);
        }
    }
}
