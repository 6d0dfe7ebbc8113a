/*
 * Sorts library tree items in place by name, type, date added or last used date. Each mode has its
 * own comparer. It first keeps folders ahead of files, or behind them when reversed, and then
 * applies its own criterion. A natural string comparison of ItemName serves as the name order and
 * as the tiebreaker. Sort builds a stably ordered copy with LINQ and writes back only the slots
 * that differ, so a bound ObservableCollection gets per-slot replace notices instead of being
 * cleared.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WPFCamtasia.Sorting;
using WPFCommonFiles.DataTypes;
using InteropDependencies.AssetLibrary;
using AssetType = InteropDependencies.AssetLibrary.AssetType;

namespace WPFCamtasia.ViewModel
{
    public static class AssetViewModelExtensions
    {
        /// <summary>
        /// Folders come before files, or after them when reversed. Within each group, items are
        /// ordered by ItemName through the injected comparer, and reverse order swaps its
        /// arguments.
        /// </summary>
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
                if (x.IsFolder && !y.IsFolder)
                {
                    return _isReverseOrder ? 1 : -1;
                }
                else if (y.IsFolder && !x.IsFolder)
                {
                    return _isReverseOrder ? -1 : 1;
                }
                // Reached only when both items are folders or both are files.
                if (_isReverseOrder)
                {
                    return _stringComparer.Compare(y.ItemName, x.ItemName);
                }

                return _stringComparer.Compare(x.ItemName, y.ItemName);
            }
        }

        /// <summary>
        /// Folders are grouped as in the name comparer and sorted among themselves by name. Files
        /// are sorted by a type rank and then by name.
        /// </summary>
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
                if (x.IsFolder && y.IsFolder)
                {
                    return _isReverseOrder ? _stringComparer.Compare(y.ItemName, x.ItemName) : _stringComparer.Compare(x.ItemName, y.ItemName);
                }
                if (y.IsFolder && !x.IsFolder)
                {
                    return _isReverseOrder ? -1 : 1;
                }
                int xAssetNumber = AssetTypeToSortNumber(x.AssetType);
                int yAssetNumber = AssetTypeToSortNumber(y.AssetType);
                if (xAssetNumber == yAssetNumber)
                {
                    return _isReverseOrder ? _stringComparer.Compare(y.ItemName, x.ItemName) : _stringComparer.Compare(x.ItemName, y.ItemName);
                }
                // A lower rank sorts first. The ranks already encode the direction, so the result
                // is not flipped: forward, Video (2) against Audio (5) gives -1; reversed, Video
                // (4) against Audio (1) gives 1.
                return xAssetNumber > yAssetNumber ? 1 : -1;
            }

            /// <summary>
            /// Forward order is Group and Template, then Video, Image, Pdf, Audio. Reverse mirrors
            /// those ranks around Image at 3. Unknown, Media3D and any other type stay at 6 and
            /// sort last in both directions.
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
                    case AssetType.Pdf:
                        return _isReverseOrder ? 2 : 4;
                    case AssetType.Group:
                    case AssetType.Template:
                        return _isReverseOrder ? 5 : 1;
                    case AssetType.Unknown:
                    case AssetType.Media3D:
                    default:
                        return 6;
                }
            }
        }

        /// <summary>
        /// Items are ordered newest first by CreatedDate, or oldest first when reversed. Equal
        /// dates fall back to name order, which also flips when reversed.
        /// </summary>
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
                else if (y.IsFolder && !x.IsFolder)
                {
                    return _isReverseOrder ? -1 : 1;
                }
                int result = System.DateTime.Compare(x.CreatedDate, y.CreatedDate);
                if (result == 0)
                {
                    return _isReverseOrder ? _stringComparer.Compare(y.ItemName, x.ItemName) : _stringComparer.Compare(x.ItemName, y.ItemName);
                }
                // Negating the comparison puts the later date first: if x was created after y,
                // DateTime.Compare gives 1 and the forward result is -1.
                return _isReverseOrder ? result : (-1 * result);
            }
        }

        /// <summary>
        /// Same scheme as the date-added comparer, applied to LastUsedDate: most recently used
        /// first unless reversed.
        /// </summary>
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
                else if (y.IsFolder && !x.IsFolder)
                {
                    return _isReverseOrder ? -1 : 1;
                }
                int result = System.DateTime.Compare(x.LastUsedDate, y.LastUsedDate);
                if (result == 0)
                {
                    return _isReverseOrder ? _stringComparer.Compare(y.ItemName, x.ItemName) : _stringComparer.Compare(x.ItemName, y.ItemName);
                }
                return _isReverseOrder ? result : (-1 * result);
            }
        }

        /// <summary>
        /// An empty collection returns at once. OrderBy is a stable sort, so items ranked equal
        /// keep their current relative order. The lambda casts each item to AssetViewModel so the
        /// AssetViewModel comparers work for any T.
        /// </summary>
        public static void Sort<T> (this ObservableCollection<T> observable, SortTypes sortType, bool isReverseOrder) where T: AssetViewModel
        {
            if (!observable.Any())
            {
                return;
            }

            List<T> sortedList = new List<T>();
            switch (sortType)
            {
                case SortTypes.Name:
                    sortedList = observable.OrderBy(x => (AssetViewModel)x, new ItemComparerByName(isReverseOrder, new NaturalStringComparer())).ToList();
                    break;
                case SortTypes.Type:
                    sortedList = observable.OrderBy(x => (AssetViewModel)x, new ItemComparerByType(isReverseOrder, new NaturalStringComparer())).ToList();
                    break;
                case SortTypes.DateAdded:
                    sortedList = observable.OrderBy(x => (AssetViewModel)x, new ItemComparerByDateAdded(isReverseOrder, new NaturalStringComparer())).ToList();
                    break;
                case SortTypes.LastUsedDate:
                    sortedList = observable.OrderBy(x => (AssetViewModel)x, new ItemComparerByLastUsedDate(isReverseOrder, new NaturalStringComparer())).ToList();
                    break;
                // An unhandled sort type leaves sortedList empty, so the loop below changes
                // nothing.
                default:
                    break;
            }
            // Assigning through the indexer raises a Replace notice for that slot, and skipping
            // equal slots avoids notices for items already in place. An item can briefly sit in
            // two slots during the loop, but by the end every slot matches sortedList.
            for (int i = 0; i < sortedList.Count; i++)
            {
                if (!observable[i].Equals(sortedList[i]))
                {
                    observable[i] = sortedList[i];
                }
            }
        }
    }
}
