/*
 * Splits the attached element's height between the data context's two audio sections whenever its
 * size changes: 65% to the bottom and 35% to the top. For example, 200 px gives 130 and 70.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.AttachedBehaviors
{
    public class AudioSectionResizer : Behavior<FrameworkElement>
    {
        const double RatioOfBottom = 0.65;

        protected override void OnAttached()
        {
            AssociatedObject.SizeChanged += AttachedElementSizeChanged;
        }

        MediaViewModelBase MediaVMB
        {
            get { return AssociatedObject.DataContext as MediaViewModelBase; }
        }

        private void AttachedElementSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Assumes the DataContext is a MediaViewModelBase when the size changes.
            MediaVMB.BottomSectionHeight = AssociatedObject.ActualHeight*RatioOfBottom;
            MediaVMB.TopSectionHeight = AssociatedObject.ActualHeight*0.35;
        }
    }
}
