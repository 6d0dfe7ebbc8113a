/*
 * Orders asset view models for display using four comparers keyed by SortTypes. The enumerable
 * Sort picks a comparer and returns a lazy OrderBy, and the ObservableCollection overload
 * materializes that order and writes it back in place. Every comparer puts folders before files in
 * normal order and after them in reverse order. Ties fall back to comparing ItemName with the
 * shared NaturalStringComparer. The type comparer applies reverse order partly through remapped
 * rank numbers rather than by swapping its arguments.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using InteropDependencies.AssetLibrary;
using WPFCamtasia.Sorting;
using WPFCommonFiles.DataTypes;
using AssetType = InteropDependencies.AssetLibrary.AssetType;

namespace WPFCommonFiles.Library;

public static class AssetViewModelExtensions
{
    public static void Sort<T>(this ObservableCollection<T> observable, SortTypes sortType, bool isReverseOrder) where T : AssetViewModel
    {
        if (!observable.Any())
        {
            return;
        }

        // The lazy OrderBy reads from the collection itself, so the order is copied into a list
        // before any slot is overwritten.
        var result = observable.AsEnumerable().Sort(sortType, isReverseOrder).ToList();

        for (int i = 0; i < result.Count; i++)
        {
            // Items are replaced slot by slot, so the collection instance and its bindings stay
            // the same. Slots that already hold an item equal to the sorted one raise no Replace
            // notification.
            if (!observable[i].Equals(result[i]))
            {
                observable[i] = result[i];
            }
        }
    }
    public static IEnumerable<T> Sort<T>(this IEnumerable<T> items, SortTypes sortType, bool isReverseOrder) where T : AssetViewModel
    {
        if (items == null || !items.Any())
        {
            // An empty result flows back into the collection overload as zero iterations, which
            // leaves the collection unchanged.
            return Array.Empty<T>();
        }

        // One string comparer instance is shared by the comparer built for this call.
        var comparer = new NaturalStringComparer();
        switch (sortType)
        {
            case SortTypes.Name:
                // Each element is used as its own key, cast to AssetViewModel, because all the
                // comparers are IComparer<AssetViewModel>.
                return items.OrderBy(x => (AssetViewModel)x, new ItemComparerByName(isReverseOrder, comparer));
            case SortTypes.Type:
                return items.OrderBy(x => (AssetViewModel)x, new ItemComparerByType(isReverseOrder, comparer));
            case SortTypes.DateAdded:
                return items.OrderBy(x => (AssetViewModel)x, new ItemComparerByDateAdded(isReverseOrder, comparer));
            case SortTypes.DateUsed:
                return items.OrderBy(x => (AssetViewModel)x, new ItemComparerByLastUsedDate(isReverseOrder, comparer));
            default:
                // An unrecognized sort type yields an empty sequence rather than the input order.
                return InvalidSortType<T>();
        }
    }
    private static IEnumerable<T> InvalidSortType<T>()
    {
        return Array.Empty<T>();
    }
    public class ItemComparerByName : IComparer<AssetViewModel>
    {
        private readonly IComparer<string> _stringComparer;
        private bool _isReverseOrder;

        public ItemComparerByName(bool isReverseOrder, IComparer<string> stringComparer)
        {
            _isReverseOrder = isReverseOrder;
            _stringComparer = stringComparer;
        }
        public int Compare(AssetViewModel x, AssetViewModel y)
        {
            // Two folders, or two files, fall through to the name comparison below, with the
            // arguments swapped when the order is reversed.
            if (x.IsFolder && !y.IsFolder)
            {
                return _isReverseOrder ? 1 : -1;
            }

            if (y.IsFolder && !x.IsFolder)
            {
                return _isReverseOrder ? -1 : 1;
            }

            if (_isReverseOrder)
            {
                return _stringComparer.Compare(y.ItemName, x.ItemName);
            }

            return _stringComparer.Compare(x.ItemName, y.ItemName);
        }
    }
    public class ItemComparerByType : IComparer<AssetViewModel>
    {
        private readonly IComparer<string> _stringComparer;
        private bool _isReverseOrder;

        public ItemComparerByType(bool isReverseOrder, IComparer<string> stringComparer)
        {
            _isReverseOrder = isReverseOrder;
            _stringComparer = stringComparer;
        }

        public int Compare(AssetViewModel x, AssetViewModel y)
        {
            if (x.IsFolder && !y.IsFolder)
            {
                return _isReverseOrder ? 1 : -1;
            }

            // Two folders are ordered by name only, since they have no asset type to rank.
            if (x.IsFolder && y.IsFolder)
            {
                // Otherwise, sort by name
                if (_isReverseOrder)
                {
                    return _stringComparer.Compare(y.ItemName, x.ItemName);
                }
                return _stringComparer.Compare(x.ItemName, y.ItemName);
            }

            if (y.IsFolder && !x.IsFolder)
            {
                return _isReverseOrder ? -1 : 1;
            }

            // Both are files, compare by type

            int xType = AssetTypeToSortNumber(x.AssetType);
            int yType = AssetTypeToSortNumber(y.AssetType);


            if (xType == yType)
            {
                // Types are equal. Sort by name
                if (_isReverseOrder)
                {
                    return _stringComparer.Compare(y.ItemName, x.ItemName);
                }

                return _stringComparer.Compare(x.ItemName, y.ItemName);
            }

            // Reversal is already built into the rank numbers, so the raw rank order is returned
            // here without being flipped.
            if (xType > yType)
            {
                return 1;
            }

            return -1;
        }

        /// <summary>
        /// Normal order ranks Subtitle and Theme 1, Video 2, Image 3, Template 4 and Audio 5.
        /// Reverse order gives Audio 1, Template 2, Image 3, Video 4, and Subtitle and Theme 5. Any
        /// other type is 6 in both orders. For example, Audio against Video returns 1 in normal
        /// order, placing Audio after Video, and -1 in reverse order.
        /// </summary>
        private int AssetTypeToSortNumber(AssetType assetType)
        {
            switch (assetType)
            {
                case AssetType.Video:
                    return _isReverseOrder ? 4 : 2;
                case AssetType.Audio:
                    return _isReverseOrder ? 1 : 5;
                case AssetType.Image:
                    return 3;
                case AssetType.Template:
                    return _isReverseOrder ? 2 : 4;
                case AssetType.Subtitle:
                case AssetType.Theme:
                    if (!_isReverseOrder)
                    {
                        return 1;
                    }
                    return 5;
                default: // AssetType.Asproj, AssetType.Unknown
                    return 6; // Always goes last
            }
        }
    }

    public class ItemComparerByDateAdded : IComparer<AssetViewModel>
    {
        private readonly IComparer<string> _stringComparer;
        private bool _isReverseOrder;

        public ItemComparerByDateAdded(bool isReverseOrder, IComparer<string> stringComparer)
        {
            _isReverseOrder = isReverseOrder;
            _stringComparer = stringComparer;
        }
        public int Compare(AssetViewModel x, AssetViewModel y)
        {
            if (x.IsFolder && !y.IsFolder)
            {
                return _isReverseOrder ? 1 : -1;
            }

            if (y.IsFolder && !x.IsFolder)
            {
                return _isReverseOrder ? -1 : 1;
            }

            // Dates are compared before the folder check can matter again, and equal creation
            // dates fall back to name order.
            int dateCompare = DateTime.Compare(x.CreatedDate, y.CreatedDate);
            if (dateCompare == 0)
            {
                if (_isReverseOrder)
                {
                    return _stringComparer.Compare(y.ItemName, x.ItemName);
                }

                return _stringComparer.Compare(x.ItemName, y.ItemName);
            }

            if (!_isReverseOrder)
            {
                // Normal order puts the newest item first. For example, when x is one day newer,
                // DateTime.Compare returns a positive value, which is negated so x sorts ahead of
                // y.
                return -1 * dateCompare;
            }

            return dateCompare;
        }
    }

    public class ItemComparerByLastUsedDate : IComparer<AssetViewModel>
    {
        private readonly IComparer<string> _stringComparer;
        private bool _isReverseOrder;

        public ItemComparerByLastUsedDate(bool isReverseOrder, IComparer<string> stringComparer)
        {
            _isReverseOrder = isReverseOrder;
            _stringComparer = stringComparer;
        }
        public int Compare(AssetViewModel x, AssetViewModel y)
        {
            if (x.IsFolder && !y.IsFolder)
            {
                return _isReverseOrder ? 1 : -1;
            }

            if (y.IsFolder && !x.IsFolder)
            {
                return _isReverseOrder ? -1 : 1;
            }

            // Same scheme as the date-added comparer, applied to LastUsedDate: most recently used
            // first in normal order, and ties ordered by name.
            int dateCompare = DateTime.Compare(x.LastUsedDate, y.LastUsedDate);
            if (dateCompare == 0)
            {
                if (_isReverseOrder)
                {
                    return _stringComparer.Compare(y.ItemName, x.ItemName);
                }

                return _stringComparer.Compare(x.ItemName, y.ItemName);
            }

            if (!_isReverseOrder)
            {
                return -1 * dateCompare;
            }

            return dateCompare;
        }
    }
}
