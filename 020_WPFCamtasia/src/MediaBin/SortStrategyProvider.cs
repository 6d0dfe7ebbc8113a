/*
 * Supplies the fixed list of six sort choices, each a strategy paired with localized display text.
 * The list is static, so every provider returns the same collection and the same strategy
 * instances. Settable members such as the name comparer and the date clock are therefore shared as
 * well.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WPFElementsRes.Properties;

namespace WPFCamtasia.MediaBin
{
    public class SortStrategyProvider
    {
        private static readonly ICollection<SortViewModel> _sortStrategies = new Collection<SortViewModel>
        {
            new SortViewModel(new SortByName(), Resources.IDS_Name),
            new SortViewModel(new SortByMediaType(), Resources.IDS_Type),
            new SortViewModel(new SortByDuration(), Resources.IDS_Duration),
            new SortViewModel(new SortBySize(), Resources.IDS_Size),
            new SortViewModel(new SortByDimensions(), Resources.IDS_Dimensions),
            new SortViewModel(new SortByDateAdded(), Resources.IDS_Date_Added),
        };

        public ICollection<SortViewModel> GetSortStrategies()
        {
            return _sortStrategies;
        }
    }
}
