/*
 * A Popup that follows its parent window's activation: it is topmost while the parent is active
 * and drops out of the topmost band when the parent is deactivated. OnOpened hooks a mouse-down
 * handler on the child and the parent window's activation, move and size events, plus the
 * placement target's layout updates. OnClosed unhooks the same handlers from the window stored at
 * open time. Moving or resizing the parent, or a layout change while it is active, calls Popup's
 * non-public Reposition through reflection. After a DPI change with ReopenOnDPIChange set,
 * IsClosedTemporarily is raised and then cleared on a later dispatcher pass.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using NeverTranslateNS;
using ObsaDex.Win32;

namespace WPFCamtasia.Controls
{
    /// <summary>
    /// Custom Popup which keeps the popup in foreground with the parent window.
    /// </summary>
    public class StickyPopup : Popup
    {
        /// <summary>
        /// Extended-style bit read from GWL_EXSTYLE to tell whether the popup window is currently
        /// topmost.
        /// </summary>
        const uint WS_EX_TOPMOST = 8;

        // When DPI is changed, the style of popup changes from topmost to doesn't remain topmost. 
        // Hence this stickyPopup will reopen the popup in this case.
        // Also, the actual popup doesn't know which screen it should open, when the DPI is changed
        // Therefore it opens the popup in the default screen, hence we are closing the current popup and reopen it.
        public bool ReopenOnDPIChange
        {
            get => (bool)GetValue(ReopenOnDPIChangeProperty);
            set => SetValue(ReopenOnDPIChangeProperty, value);
        }
        public static readonly DependencyProperty ReopenOnDPIChangeProperty = DependencyProperty.Register(
            "ReopenOnDPIChange", typeof(bool), typeof(StickyPopup), new PropertyMetadata(false));

        /// <summary>
        /// OnDpiChanged sets this true and clears it later. The class itself never reads it.
        /// </summary>
        public bool IsClosedTemporarily
        {
            get => (bool)GetValue(IsClosedTemporarilyProperty);
            set => SetValue(IsClosedTemporarilyProperty, value);
        }

        public static readonly DependencyProperty IsClosedTemporarilyProperty = DependencyProperty.Register(
            "IsClosedTemporarily", typeof(bool), typeof(StickyPopup), new PropertyMetadata(false));

        /// <summary>
        /// Window found in OnOpened. OnClosed uses this same reference, so handlers are removed
        /// from the window they were added to.
        /// </summary>
        Window _parentWindow;

        public StickyPopup()
        {
            Opened += OnOpened;
            Closed += OnClosed;
        }

        protected override void OnDpiChanged(DpiScale oldDpi, DpiScale newDpi)
        {
            if (ReopenOnDPIChange && IsOpen)
            {
                IsClosedTemporarily = true;

                // The reset runs at Background priority, after pending higher-priority dispatcher
                // work. Anything bound to IsClosedTemporarily sees true and then false in separate
                // passes.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    IsClosedTemporarily = false;
                }), DispatcherPriority.Background);
            }
        }

        void OnOpened(object sender, EventArgs e)
        {
            SetTopmostState(true);

            // handledEventsToo is true so the handler still runs when a control inside the child
            // marks the mouse-down as handled.
            Child?.AddHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(OnChildPreviewMouseLeftButtonDown), true);

            // This may be null when the popup is not inside a window; no window handlers are
            // attached then.
            _parentWindow = Window.GetWindow(this);

            if (_parentWindow != null)
            {
                _parentWindow.Activated += OnParentWindowActivated;
                _parentWindow.Deactivated += OnParentWindowDeactivated;
                _parentWindow.LocationChanged += _parentWindow_LocationChanged;
                _parentWindow.SizeChanged += _parentWindow_SizeChanged;
            }

            if (PlacementTarget != null)
            {
                // LayoutUpdated fires often; the handler repositions only while the parent window
                // is active.
                PlacementTarget.LayoutUpdated += OnPlacementTargetLayoutUpdated;
            }
        }

        void OnClosed(object sender, EventArgs e)
        {
            // A new delegate instance still removes the handler, because delegates compare equal
            // by target and method.
            Child?.RemoveHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(OnChildPreviewMouseLeftButtonDown));

            if (_parentWindow != null)
            {
                _parentWindow.Activated -= OnParentWindowActivated;
                _parentWindow.Deactivated -= OnParentWindowDeactivated;
                _parentWindow.LocationChanged -= _parentWindow_LocationChanged;
                _parentWindow.SizeChanged -= _parentWindow_SizeChanged;
            }

            if (PlacementTarget != null)
            {
                PlacementTarget.LayoutUpdated -= OnPlacementTargetLayoutUpdated;
            }
        }

        void OnParentWindowActivated(object sender, EventArgs e)
        {
            SetTopmostState(true);
        }

        void OnParentWindowDeactivated(object sender, EventArgs e)
        {
            SetTopmostState(false);
        }

        void _parentWindow_LocationChanged(object sender, EventArgs e)
        {
            RepositionPopup();
        }

        void _parentWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            RepositionPopup();
        }

        void OnPlacementTargetLayoutUpdated(object sender, EventArgs e)
        {
            if (_parentWindow != null && _parentWindow.IsActive)
            {
                RepositionPopup();
            }
        }

        /// <summary>
        /// The method name is looked up by reflection at run time. If Popup has no such non-public
        /// instance method, InvokeMember throws MissingMethodException.
        /// </summary>
        void RepositionPopup()
        {
            // Made the call to the internal Reposition method using reflection.
            // The overhead of reflection is small compared to the expense of creating a new Popup or destroying an existing one.
            typeof(Popup).InvokeMember(NeverTranslateClass.NeverTranslate("Reposition"), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Instance, null, this, null);
        }

        void OnChildPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A click inside the popup makes it topmost and activates an inactive parent. The
            // parent's Activated and Deactivated events then keep driving the topmost state.
            SetTopmostState(true);

            if (_parentWindow == null)
            {
                return;
            }

            if (!_parentWindow.IsActive)
            {
                _parentWindow.Activate();
            }
        }

        void SetTopmostState(bool isTop)
        {
            // Nothing happens before the child has a window handle, for example before the popup
            // is shown.
            if (Child == null)
            {
                return;
            }

            var popupHwndSource = PresentationSource.FromVisual(Child) as HwndSource;
            if (popupHwndSource == null)
            {
                return;
            }

            var popupHwnd = popupHwndSource.Handle;
            var hasTopmostWindowStyle = ((uint)User32.GetWindowLong(popupHwnd, WindowLongIndex.GWL_EXSTYLE) & WS_EX_TOPMOST) > 0;

            // The call returns early when the window is already in the requested state, so no
            // redundant SetWindowPos is made.
            if (isTop == hasTopmostWindowStyle)
            {
                return;
            }

            // If the window rectangle cannot be read, the z-order is left unchanged.
            if (!User32.GetWindowRect(popupHwnd, out var rc))
            {
                return;
            }

            var width = Width;
            var height = Height;

            // An unset Width or Height is NaN, so both size arguments fall back to 0.
            if (double.IsNaN(Width) || double.IsNaN(Height))
            {
                width = 0;
                height = 0;
            }

            // SWP_NOMOVE and SWP_NOSIZE make SetWindowPos ignore the position and size arguments,
            // so only the z-order changes.
            if (isTop)
            {
                User32.SetWindowPos(popupHwnd,
                    SetWindowPosInsertAfter.HWND_TOPMOST,
                    rc.Left,
                    rc.Top,
                    (int) width,
                    (int) height,
                    SetWindowPosFlags.SWP_NOMOVE |
                    SetWindowPosFlags.SWP_NOSIZE |
                    SetWindowPosFlags.SWP_NOACTIVATE);
            }
            else
            {
                // Topmost is cleared first; the two calls below then place the popup within the
                // non-topmost band.
                User32.SetWindowPos(popupHwnd,
                    SetWindowPosInsertAfter.HWND_NOTOPMOST,
                    rc.Left,
                    rc.Top,
                    (int) width,
                    (int) height,
                    SetWindowPosFlags.SWP_NOMOVE |
                    SetWindowPosFlags.SWP_NOSIZE |
                    SetWindowPosFlags.SWP_NOACTIVATE);

                // Workaround for Listbox issue in .NET 4 causing popup to get
                // stuck in topmost state
                User32.SetWindowPos(popupHwnd,
                    SetWindowPosInsertAfter.HWND_TOP,
                    rc.Left,
                    rc.Top,
                    (int) width,
                    (int) height,
                    SetWindowPosFlags.SWP_NOMOVE |
                    SetWindowPosFlags.SWP_NOSIZE |
                    SetWindowPosFlags.SWP_NOACTIVATE);

                // The last call leaves the popup at the top of the non-topmost windows, above
                // its parent, while the newly activated app still covers both.
                User32.SetWindowPos(popupHwnd,
                    SetWindowPosInsertAfter.HWND_NOTOPMOST,
                    rc.Left,
                    rc.Top,
                    (int) width,
                    (int) height,
                    SetWindowPosFlags.SWP_NOMOVE |
                    SetWindowPosFlags.SWP_NOSIZE |
                    SetWindowPosFlags.SWP_NOACTIVATE);
            }
        }
    }
}
