using System.Windows;
using System.Windows.Controls;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.CustomControls
{
    /// <summary>
    /// Base class used to make the media view WPF properly clip the audio parts that are outside track bounds
    /// </summary>
    public class TimelineMediaViewBase : UserControl
    {
        /// <summary>Returns DataContext as MediaViewModelBase (or null if not of that type)</summary>
        protected MediaViewModelBase MediaVMBase => DataContext as MediaViewModelBase;

        /// <inheritdoc/>
        protected override Size MeasureOverride(Size constraint)
        {
            // The measured content width is used only when the parent gives no width limit.
            var measure = base.MeasureOverride(constraint);
            // The boundary is infinity unless the video is forced too big with a scale
            // In that case take the size of the constraint (aka parent), making the video clipped rather than size being negatively affected by video size
            double widthWithinBounds = double.IsPositiveInfinity(constraint.Width) ? measure.Width : constraint.Width;
            // The height follows the constraint, or the content height when the constraint is unbounded.
            double heightWithinBounds = double.IsPositiveInfinity(constraint.Height) ? measure.Height : constraint.Height;
            return new Size(widthWithinBounds, heightWithinBounds);
        }
    }
}
