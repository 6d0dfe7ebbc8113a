using InteropDependencies;
using InteropDependencies.CursorImage;
using System.Windows.Media.Imaging;
using WPFCommonFiles;
using WPFTimeline.ViewModel.KeyframeViewModel;

namespace WPFTimeline.ViewModel.ViewModelBase
{
    /// <summary>
    /// Represents a viewmodel providing visualization functionality of a cursor.
    /// </summary>
    public interface ICursorImageViewModel
    {
        /// <summary>
        /// The current media the cursor resides on
        /// </summary>
        ObjectId MediaId { get; set; }

        /// <summary>
        /// The cursor keyframe
        /// </summary>
        ObjectId KeyframeId { get; set; }

        /// <summary>
        /// The parameter time that we're representing here
        /// </summary>
        long KeyframeParameterTime { get; set; }

        /// <summary>
        /// The parametric time we're representing here
        /// </summary>
        long KeyframeParametricTime { get; set; }

        /// <summary>
        /// The parameter time, in frames, that we're representing here
        /// </summary>
        long KeyframeParameterFrame { get; }


        /// <summary>
        /// The parametric time, in frames, that we're representing here
        /// </summary>
        long KeyframeParametricFrame { get; }

        /// <summary>
        /// The filename of the image
        /// Tuple of (CursorUUIDString, IconUID)
        /// The combination of the two identify the image
        /// </summary>
        (string, string) CursorFilenameImagePath { get; set; }

        /// <summary>
        /// The image representing the cursor shape
        /// </summary>
        BitmapSource CursorImageBitmap { get; set; }

        /// <summary>
        /// Indicates how we should overlay a diamond transparency
        /// </summary>
        CursorIndicatorDiamondType CursorIndicatorDiamond { get; set; }
    }
}
