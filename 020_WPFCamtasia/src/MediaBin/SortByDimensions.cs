/*
 * Orders media by the product of the two ItemDimensions components: 1920 by 1080 gives 2,073,600
 * and sorts above 1280 by 720 at 921,600.
 */
using WPFCamtasia.ViewModel;
using WPFCommonFiles.ViewModel;
using WPFCamtasia.Sorting;

namespace WPFCamtasia.MediaBin
{
	public class SortByDimensions : SortStrategy<MediaSourceViewModel>
	{

		public override int Compare(MediaSourceViewModel x, MediaSourceViewModel y)
		{
			long xDimensions = x.ItemDimensions.Item1 * x.ItemDimensions.Item2;
			long yDimensions = y.ItemDimensions.Item1 * y.ItemDimensions.Item2;

			return xDimensions.CompareTo(yDimensions);
		}
	}
}
