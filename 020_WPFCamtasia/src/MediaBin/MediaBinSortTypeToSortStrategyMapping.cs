/*
 * Maps each media bin sort type to the sort strategy type that implements it, in both directions,
 * through one fixed dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using WPFCommonFiles.DataTypes;

namespace WPFCamtasia.MediaBin
{
    public static class MediaBinSortTypeToSortStrategyMapping
    {
        /// <summary>
        /// Six entries, and each strategy type appears once, which the reverse lookup relies on.
        /// </summary>
        private static readonly Dictionary<MediaBinSortType, Type> _mediaBinSortTypeToSortStrategy =
            new Dictionary<MediaBinSortType, Type>()
                {
                {MediaBinSortType.Name, typeof(SortByName)},
                    {MediaBinSortType.Type, typeof(SortByMediaType)},
                    {MediaBinSortType.Duration, typeof(SortByDuration)},
                    {MediaBinSortType.Size, typeof(SortBySize)},
                    {MediaBinSortType.Dimensions, typeof(SortByDimensions)},
                    {MediaBinSortType.DateAdded, typeof(SortByDateAdded)},
                };

        public static Type SortStrategyTypeFromMediaBinSortType(MediaBinSortType sortType)
        {
            // Throws KeyNotFoundException for a sort type that is not one of the six keys.
            return _mediaBinSortTypeToSortStrategy[sortType];
        }

        public static MediaBinSortType MediaBinSortTypeFromSortStrategyType(Type sortStrategyType)
        {
            // Scans the entries one by one; Single throws InvalidOperationException when no entry
            // holds the given type, such as a strategy type not listed above.
            return
                _mediaBinSortTypeToSortStrategy.Single(s => (s.Value == sortStrategyType)).Key;
        }
    }
}
