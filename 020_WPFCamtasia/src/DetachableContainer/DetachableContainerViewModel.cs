/*
 * Moves one piece of UI between an in-place ContentPresenter and a separate window, and one
 * command toggles between the two. To detach, the content is taken out of the presenter, and a
 * window is created at the presenter's screen position and shown. Closing that window, whether
 * through the command or directly, puts the content back and clears the active window. The active
 * window is the only state behind IsAttached. Container must be set before the command runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WPFCamtasia.ViewModel;
using WPFCommonFiles.DetachableContainer;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFSharedFiles.Wrappers;
using static WPFCommonFiles.Helpers.DPIHelper;

namespace WPFCamtasia.DetachableContainer
{
    public class DetachableContainerViewModel : ViewModelBase, IDetachableContainerViewModel
    {
        private readonly DetachedWindowProperties _detachedWindowProperties;
        private readonly IDetachedWindowCreator _detachedWindowCreator;

        /// <summary>
        /// Null while attached. It is changed only through SetActiveDetachedWindow, so the
        /// dependent properties always raise change notices.
        /// </summary>
        private IWindow _activeDetachedWindow;
        private ContentPresenter _container;
        private double _minContainerHeight;
        private double _maxContainerHeight;

        public DetachableContainerViewModel(DetachedWindowProperties detachedWindowProperties, IDetachedWindowCreator detachedWindowCreator)
        {
            _detachedWindowProperties = detachedWindowProperties ?? throw new ArgumentNullException(nameof(detachedWindowProperties));
            _detachedWindowCreator = detachedWindowCreator ?? throw new ArgumentNullException(nameof(detachedWindowCreator));

            // Always executable; each run flips the state, so one button serves both directions.
            AttachOrDetachCommand = new RelayCommand(AttachOrDetach, () => true);
        }

        public ICommand AttachOrDetachCommand { get; }

        public ContentPresenter Container 
        {
            get => _container;
            set
            {
                // Unhook the old presenter so it stops raising height notices after being
                // replaced.
                if (_container != null)
                    _container.Loaded -= Container_Loaded;

                SetProperty(ref _container, value);
                _container.Loaded += Container_Loaded;

                // The height limits come from the new presenter's content, so bindings must
                // re-read them.
                OnPropertyChanged(nameof(MinContainerHeight));
                OnPropertyChanged(nameof(MaxContainerHeight));
            }
        }

        public bool IsAttached
        {
            get => _activeDetachedWindow == null;
        }

        public double MinContainerHeight
        {
            get 
            {
                // While detached the content lives in the window, so the backing fields are
                // returned instead of the content's limits.
                if (Container == null || !IsAttached)
                    return _minContainerHeight;
                else
                    return (Container.Content as FrameworkElement).MinHeight;
            }
        }  

        public double MaxContainerHeight
        {
            get 
            {
                if (Container == null || !IsAttached)
                    return _maxContainerHeight;
                else
                    return (Container.Content as FrameworkElement).MaxHeight;
            }
        }

        public WindowState DetachedWindowState 
        { 
            get
            {
                // Reports Normal when attached, and the setter ignores values then, so a binding
                // works in either state.
                if (IsAttached)
                    return WindowState.Normal;
                else
                    return _activeDetachedWindow.WindowState;
            }
            set 
            {
                if (!IsAttached)
                    _activeDetachedWindow.WindowState = value;
            }
        }

        public void ActivateDetachedWindow()
        {
            if (!IsAttached)
                _activeDetachedWindow.Activate();
        }

        public void ShowDetachedWindow()
        {
            if (!IsAttached)
                _activeDetachedWindow.Show();
        }

        public void HideDetachedWindow()
        {
            if (!IsAttached)
                _activeDetachedWindow.Hide();
        }

        /// <summary>
        /// Re-raised after load so bindings pick up the content's limits once the presenter is
        /// live.
        /// </summary>
        private void Container_Loaded(object sender, RoutedEventArgs e)
        {
            OnPropertyChanged(nameof(MinContainerHeight));
            OnPropertyChanged(nameof(MaxContainerHeight));
        }

        /// <summary>
        /// Content is taken from the window before it goes back into the presenter, because a WPF
        /// element can have only one logical parent.
        /// </summary>
        private void DetachedWindow_Closed(object sender, EventArgs e)
        {
            var window = sender as IWindow;
            var content = window.Content;

            window.Content = null;
            window.Closed -= DetachedWindow_Closed;

            Container.Content = content;
            SetActiveDetachedWindow(null);
        }

        private void AttachOrDetach()
        {
            if (IsAttached)
                Detach();
            else
                Attach();
        }

        /// <summary>
        /// Only closes the window; the content is moved back in DetachedWindow_Closed, the same
        /// path taken when the user closes the window.
        /// </summary>
        private void Attach()
        {
            _activeDetachedWindow.Close();
        }

        private void Detach()
        {
            // Cleared first so the element is free to be parented by the new window.
            var content = Container.Content;
            Container.Content = null;

            var position = GetContainerScreenPosition();
            // Places the window slightly down and right of the presenter, e.g. a presenter at
            // (200,100) gives (210,110).
            position.Offset(10, 10);

            var window = content as FrameworkElement;
            SetActiveDetachedWindow(
                _detachedWindowCreator.CreateDetachedWindow(window, _detachedWindowProperties, position));
            _activeDetachedWindow.Closed += DetachedWindow_Closed;

            _activeDetachedWindow.Show();
            _activeDetachedWindow.Activate();
        }

        private Point GetContainerScreenPosition()
        {
            // PointToScreen throws when the visual has no presentation source, so an unshown
            // presenter yields (0,0).
            if (PresentationSource.FromVisual(_container) == null) 
                return new Point();

            var position = _container.PointToScreen(new Point(0, 0));
            // PointToScreen returns device pixels; dividing by the scale gives window coordinates,
            // e.g. (300,150) at scale 1.5 becomes (200,100).
            double dpiScale = GetDpiScaleForSystem();

            position.X /= dpiScale;
            position.Y /= dpiScale;

            return position;
        }

        private void SetActiveDetachedWindow(IWindow detachedWindow)
        {
            _activeDetachedWindow = detachedWindow;
            OnPropertyChanged(nameof(IsAttached));
            OnPropertyChanged(nameof(MinContainerHeight));
            OnPropertyChanged(nameof(MaxContainerHeight));
        }
    }
}
