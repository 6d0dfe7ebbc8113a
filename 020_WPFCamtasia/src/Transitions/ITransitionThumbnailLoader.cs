using System.Threading.Tasks;
using System.Windows.Media.Imaging;

namespace WPFCamtasia.Transitions
{
    /// <summary>
    /// ITransitionThumbnailLoader defines an API for aynchonously loading a thumbnail
    /// image for the tool pan transition items.
    /// </summary>
    public interface ITransitionThumbnailLoader
    {
        /// <summary>
        /// Loads the thumbnail for the given transition name.
        /// </summary>
        Task<BitmapSource> LoadAsync(string transitionName);
    }
}
