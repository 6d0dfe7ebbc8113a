/*
 * Sorts media items by natural name order within groups and groups them by item type. GroupItem
 * maps each type to a label through a static ordered table and falls back to an unknown label.
 * CompareGroup orders groups by their table position: screen recordings, videos, images, then
 * audio. A label missing from the table, including the unknown one, compares equal to every other
 * label.
 */
using System.Collections;

namespace WPFCamtasia.MediaBin;

using System.Collections.Generic;
using System.Collections.Specialized;
using WPFCommonFiles.DataTypes;
using Sorting;
using WPFCommonFiles.ViewModel;

public class SortByMediaType : SortStrategy<MediaSourceViewModel>, IGroupItems<MediaSourceViewModel>, IOrderGroups<string>
{
    /// <summary>
    /// Natural comparison treats digit runs as numbers, so clip2 sorts before clip10.
    /// </summary>
    private readonly IComparer<string> _comparer = new NaturalStringComparer();

    #region Static Methods

    private static readonly OrderedDictionary _itemTypeTable = new OrderedDictionary
    {
        { BinItemTypes.Product, WPFElementsRes.Properties.Resources.IDS_Media_ScreenRecordings },
        { BinItemTypes.Video, WPFElementsRes.Properties.Resources.IDS_Media_Videos },
        { BinItemTypes.Image, WPFElementsRes.Properties.Resources.IDS_Media_Images },
        { BinItemTypes.Audio, WPFElementsRes.Properties.Resources.IDS_Media_Audios },
    };

    #endregion

    #region IComparer<MediaSourceViewModel> Members

    public override int Compare(MediaSourceViewModel x, MediaSourceViewModel y)
    {
        return _comparer.Compare(x.ItemName, y.ItemName);
    }

    #endregion

    #region IGroupItems<MediaSourceViewModel> Members

    public object GroupItem(MediaSourceViewModel item)
    {
        // The key is checked first because the OrderedDictionary indexer returns null for a
        // missing key instead of throwing.
        if (_itemTypeTable.Contains(item.ItemType))
        {
            return _itemTypeTable[item.ItemType];
        }

        return WPFElementsRes.Properties.Resources.IDS_Media_Unknown;
    }

    #endregion

    #region IOrderGroups<string> Members

    public int CompareGroup(string one, string two)
    {
        if (!_itemTypeTable.TryGetIndexOf(one, out int indexOfOne))
        {
            return 0;
        }

        if (!_itemTypeTable.TryGetIndexOf(two, out int indexOfTwo))
        {
            return 0;
        }

        // Unlike the date grouping, this keeps table order, so screen recordings (index 0) come
        // first in ascending order.
        return indexOfOne.CompareTo(indexOfTwo);
    }

    #endregion
}
