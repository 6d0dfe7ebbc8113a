/*
 * Orders media items by their duration value using its default comparison, shortest first when
 * ascending.
 */
namespace WPFCamtasia.MediaBin;

using Sorting;
using WPFCommonFiles.ViewModel;

public class SortByDuration : SortStrategy<MediaSourceViewModel>
{
    public override int Compare(MediaSourceViewModel x, MediaSourceViewModel y)
    {
        return x.ItemDuration.CompareTo(y.ItemDuration);
    }
}
