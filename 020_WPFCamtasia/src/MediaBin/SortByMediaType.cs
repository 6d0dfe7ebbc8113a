/*
 * Groups media by BinItemTypes under localized headings and orders the items within a group by
 * ItemName using string.CompareTo.
 */
using WPFCamtasia.ViewModel;
using WPFCommonFiles.ViewModel;
using WPFCommonFiles.DataTypes;
using WPFCamtasia.Sorting;
using System.Collections.Specialized;
using WPFElementsRes.Properties;

namespace WPFCamtasia.MediaBin
{
    public class SortByMediaType : SortStrategy<MediaSourceViewModel>, IGroupItems<MediaSourceViewModel>, IOrderGroups<string>
	{
		/// <summary>
		/// Shared by every instance; its order ranks the groups in CompareGroup as screen
		/// recordings, videos, images, audio, and item types not listed here go under the unknown
		/// heading.
		/// </summary>
		private static readonly OrderedDictionary _itemTypeTable =
			new OrderedDictionary()
            {
                {BinItemTypes.ScreenRecording, Resources.IDS_Media_ScreenRecordings},
			    {BinItemTypes.Video, Resources.IDS_Media_Videos},
			    {BinItemTypes.Image, Resources.IDS_Media_Images},
			    {BinItemTypes.Audio, Resources.IDS_Media_Audio}
            };

        public override int Compare(MediaSourceViewModel x, MediaSourceViewModel y)
        {
            return x.ItemName.CompareTo(y.ItemName);
        }

        public object GroupItem(MediaSourceViewModel item)
        {
            return _itemTypeTable.Contains(item.ItemType)
                ? _itemTypeTable[item.ItemType]
                : Resources.IDS_Media_Unknown;
        }

        public int CompareGroup(string one, string two)
        {
            // A heading not found among the table values, such as the unknown one, makes the pair
            // compare equal.
            int oneIndex; if (!_itemTypeTable.TryGetIndexOf(one, out oneIndex)) { return 0; }
            int twoIndex; if (!_itemTypeTable.TryGetIndexOf(two, out twoIndex)) { return 0; }

            return oneIndex.CompareTo(twoIndex);
        }
    }
}
