using System.Windows;
using System.Windows.Controls;
using WPFTimeline.ViewModel;
using WPFTimeline.ViewModel.MediaViewModel;

namespace WPFTimeline.TemplateSelectors
{
    /// <summary>
    /// This template selector is used to select the appropriate data template for the elements appearing on the timeline.
    /// It upholds our MVVM model by associating ViewModels with their corresponding visual components.
    /// </summary>
    public class MediaContentTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// MediaContent Template for CaptionMedias
        /// </summary>
        public DataTemplate CaptionMediaContentTemplate { get; set; }

        /// <summary>
        /// MediaContent Template for AudioMedias
        /// </summary>
        public DataTemplate AudioMediaContentTemplate { get; set; }

        /// <summary>
        /// MediaContent Template for VisualMedias
        /// </summary>
        public DataTemplate VisualMediaContentTemplate { get; set; }

        /// <summary>
        /// MediaContent Template for UnifiedMedias
        /// </summary>
        public DataTemplate UnifiedMediaContentTemplate { get; set; }

        /// <summary>
        /// MediaContent Template for PlaceholderMedias
        /// </summary>
        public DataTemplate PlaceholderMediaContentTemplate { get; set; }

        /// <summary>
        /// MediaContent Template for StitchedMedias
        /// </summary>
        public DataTemplate StitchedMediaContentTemplate { get; set; }

        /// <summary>
        /// MediaContent Template for Groups
        /// </summary>
        public DataTemplate GroupMediaContentTemplate { get; set; }

        /// <summary>
        /// MediaContent Template for Revs
        /// </summary>
        public DataTemplate RevMediaContentTemplate { get; set; }

        /// <summary>
        /// Select the right template based on the type of object to be shown.
        /// It uses the properties of the media view model to get the info about the attached content.
        /// </summary>
        /// <param name="item">Item we want to create the data template for</param>
        /// <param name="container">DependencyObject containing the ViewModel to generate the data template</param>
        /// <returns>Selected DataTemplate</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Order matters: stitched and group types are tested before the general MediaViewModel
            // check.
            if (item is StitchedMediaViewModel)
            {
                return StitchedMediaContentTemplate;
            }
            
            if (item is GroupViewModel groupVM)
            {
                // A group marked as Rev media gets its own template; all other groups share the
                // group template.
                return groupVM.IsRevMedia ? RevMediaContentTemplate : GroupMediaContentTemplate;
            }

            if (item is MediaViewModel mediaVM)
            {
                // These checks take priority in order: captions, then placeholder, then unified,
                // then visual, then audio. Media with captions gets the caption template even if
                // it also has audio or visuals.
                if (mediaVM.HasCaptions)
                {
                    return CaptionMediaContentTemplate;
                }

                if (mediaVM.IsPlaceholderMedia)
                {
                    return PlaceholderMediaContentTemplate;
                }
                
                if (mediaVM.IsUnified)
                {
                    return UnifiedMediaContentTemplate;
                }

                if (mediaVM.IsVisual)
                {
                    return VisualMediaContentTemplate;
                }

                if (mediaVM.HasAudio)
                {
                    return AudioMediaContentTemplate;
                }
            }

            // Items that match no rule, including media with none of the flags, fall back to the
            // default selection.
            return base.SelectTemplate(item, container);
        }
    }
}
