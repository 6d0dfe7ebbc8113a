/*
 * Orders media by ItemDuration using that value's own CompareTo, so the shortest comes first when
 * ascending.
 */
using WPFCamtasia.ViewModel;
using WPFCommonFiles.ViewModel;
using WPFCamtasia.Sorting;


namespace WPFCamtasia.MediaBin
{
	public class SortByDuration : SortStrategy<MediaSourceViewModel>
	{
		public override int Compare(MediaSourceViewModel x, MediaSourceViewModel y)
		{
			return x.ItemDuration.CompareTo(y.ItemDuration);
		}
	}
}
