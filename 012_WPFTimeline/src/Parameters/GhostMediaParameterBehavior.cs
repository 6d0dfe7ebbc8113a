/*
 * Drives a ghost parameter marker on a media element from mouse input. Entering or moving over the
 * element sends the mouse X and the element's media view model to the bound ghost logic. Leaving
 * the element resets the ghost for its media, and rebinding the element resets the ghost for the
 * media it was previously bound to. A left-button release on a visible element adds a real
 * parameter at the mouse X. When GhostParameterLogic is unbound, every handler does nothing.
 */
using Microsoft.Xaml.Behaviors;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;
using WPFCommonControls.ExtensionMethods;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Parameters
{
    [ExcludeFromCodeCoverage]
    public class GhostMediaParameterBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty GhostParameterLogicProperty =
            DependencyProperty.Register("GhostParameterLogic", typeof(IMediaGhostParameterLogic),
                typeof(GhostMediaParameterBehavior), new PropertyMetadata(null));

        public IMediaGhostParameterLogic GhostParameterLogic
        {
            get => (IMediaGhostParameterLogic)GetValue(GhostParameterLogicProperty);
            set => SetValue(GhostParameterLogicProperty, value);
        }

        protected override void OnAttached()
        {
            AssociatedObject.MouseEnter += AttachedElementMouseEnter;
            AssociatedObject.MouseMove += AttachedElementMouseMove;
            AssociatedObject.MouseLeave += AttachedElementMouseLeave;
            AssociatedObject.DataContextChanged += AttachedElementDataContextChanged;
            AssociatedObject.MouseLeftButtonUp += AttachedElementMouseLeftButtonUp;
        }

        private void AttachedElementMouseEnter(object sender, MouseEventArgs e)
        {
            ShowGhostParameter();
        }

        private void AttachedElementMouseMove(object sender, MouseEventArgs e)
        {
            ShowGhostParameter();
        }

        private void ShowGhostParameter()
        {
            Point mousePosition = AssociatedObject.GetRelativeMousePosition();
            // The view model is null when the DataContext is not an IMediaViewModel; it is passed
            // on as is, because enter and move both call this.
            IMediaViewModel mediaViewModel = AssociatedObject.DataContext as IMediaViewModel;

            GhostParameterLogic?.SetGhostParameterState(mousePosition.X, mediaViewModel);
        }

        private void AttachedElementMouseLeave(object sender, MouseEventArgs e)
        {
            // Resets only when a media view model is present, since the reset is addressed to that
            // media.
            if (AssociatedObject.DataContext is IMediaViewModel mediaViewModel)
            {
                GhostParameterLogic?.ResetGhostParameterState(mediaViewModel);
            }
        }

        private void AttachedElementDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Clears the ghost on the media the element showed before, so it does not linger there
            // once the element is bound to other data. The new value needs no reset.
            if (e.OldValue is MediaViewModelBase mediaViewModel)
            {
                GhostParameterLogic?.ResetGhostParameterState(mediaViewModel);
            }
        }

        private void AttachedElementMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A hidden element does not add parameters on release.
            if (!AssociatedObject.IsVisible)
            {
                return;
            }

            Point mousePosition = AssociatedObject.GetRelativeMousePosition();
            IMediaViewModel mediaViewModel = AssociatedObject.DataContext as IMediaViewModel;

            // Uses the release position, so the parameter is added at the same X the ghost logic
            // was last given if the pointer has not moved.
            GhostParameterLogic?.AddParameter(mousePosition.X, mediaViewModel);
        }
    }
}
