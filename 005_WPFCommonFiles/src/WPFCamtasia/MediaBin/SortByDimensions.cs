/*
 * Orders media items by the product of their two dimension values, so 1920 by 1080 sorts above
 * 1280 by 720.
 */
namespace WPFCamtasia.MediaBin;

using Sorting;
using WPFCommonFiles.ViewModel;

public class SortByDimensions : SortStrategy<MediaSourceViewModel>
{
    public override int Compare(MediaSourceViewModel x, MediaSourceViewModel y)
    {
        long xValue = x.ItemDimensions.Item1 * x.ItemDimensions.Item2;
        long yValue = y.ItemDimensions.Item1 * y.ItemDimensions.Item2;
        return xValue.CompareTo(yValue);
    }
}
