/*
 * Adds modifier handling to a track's visibility toggle button on left mouse down. With Alt held,
 * it toggles solo; otherwise it toggles hide, unless some track in the same mixer is soloed.
 */
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using WPFCommonFiles.Input;
using WPFTimeline.ViewModel.TrackViewModel;

namespace WPFTimeline.TrackSoloing
{
    public class TrackVisibilityToggleButtonBehavior
        : Behavior<ToggleButton>
    {
        protected override void OnAttached()
        {
            AssociatedObject
                .PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
        }

        private void OnPreviewMouseLeftButtonDown(object sender,
            MouseButtonEventArgs e)
        {
            if (AssociatedObject.DataContext is not TrackViewModel tvm)
                return;

            // With Alt held, the handler toggles solo and returns, so hide is never toggled.
            if (KeyboardUtil.IsAltKeyDown())
            {
                tvm.ToggleIsSoloCommand.Execute(null);
                return;
            }

            // While any track in this mixer is soloed, hiding is left unchanged.
            if (tvm.TrackProvider.TrackList(tvm.ParentMixerId)
                .Any(tvm => tvm.IsSolo))
                return;

            tvm.ToggleHideCommand.Execute(null);
        }
    }
}
