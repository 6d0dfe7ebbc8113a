/*
 * Orders media by ItemSize using its own CompareTo, so the smallest comes first when ascending.
 */
using WPFCamtasia.ViewModel;
using WPFCommonFiles.ViewModel;
using WPFCamtasia.Sorting;

namespace WPFCamtasia.MediaBin
{
	public class SortBySize : SortStrategy<MediaSourceViewModel>
	{
		public override int Compare(MediaSourceViewModel x, MediaSourceViewModel y)
		{
			return x.ItemSize.CompareTo(y.ItemSize);
		}
	}
}
