/*
 * Supplies the fixed list of media sort options, each pairing a strategy with a localized label,
 * in the order name, type, duration, size, dimensions and date added.
 */
using WPFElementsRes.Properties;

namespace WPFCamtasia.MediaBin;

using System.Collections.Generic;
using System.Collections.ObjectModel;

public class SortStrategyProvider
{
    public ICollection<SortViewModel> GetSortStrategies() => _sortStrategies;

    /// <summary>
    /// The collection is static, so every provider returns the same collection and the same
    /// strategy instances, and any change to it is seen by all callers.
    /// </summary>
    private static readonly ICollection<SortViewModel> _sortStrategies =
        new Collection<SortViewModel>
        {
            new SortViewModel(new SortByName(),       Resources.IDS_Name         ),
            new SortViewModel(new SortByMediaType(),  Resources.IDS_Type         ),
            new SortViewModel(new SortByDuration(),   Resources.IDS_Duration     ),
            new SortViewModel(new SortBySize(),       Resources.IDS_Size         ),
            new SortViewModel(new SortByDimensions(), Resources.IDS_Dimensions   ),
            new SortViewModel(new SortByDateAdded(),  Resources.IDS_Date_Added   )
        };
}
