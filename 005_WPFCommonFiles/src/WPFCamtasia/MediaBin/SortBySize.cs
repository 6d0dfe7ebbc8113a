/*
 * Orders media items by their size value, smallest first when sorting ascending.
 */
namespace WPFCamtasia.MediaBin;

using Sorting;
using WPFCommonFiles.ViewModel;

public class SortBySize : SortStrategy<MediaSourceViewModel>
{
    public override int Compare(MediaSourceViewModel x, MediaSourceViewModel y)
    {
        return x.ItemSize.CompareTo(y.ItemSize);
    }
}
