using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using WPFCamtasia.ViewModel;
using WPFCommonFiles;

namespace WPFCamtasia.AttachedBehaviors
{
    /// <summary>
    /// Window behaviour that turns Space and Alt into canvas pan, crop and play/pause shortcuts
    /// while main-window key bindings are enabled.
    /// </summary>
    internal class KeyboardShortcutListener : System.Windows.Interactivity.Behavior<Window>
    {
        public static readonly DependencyProperty CanvasBorderProperty =
            DependencyProperty.Register("CanvasBorder", typeof(Border), typeof(KeyboardShortcutListener),
                new PropertyMetadata());

        private Window _attachedElement;

        private Stopwatch _spaceDownTimer;

        /// <summary>
        ///     Getter for the MainWindowViewModel located on AssociatedObject
        /// </summary>
        private MainWindowViewModel MainWindowVM => AssociatedObject.DataContext as MainWindowViewModel;

        /// <summary>
        ///     Getter for the CanvasViewModel accessed from AssociatedObject
        /// </summary>
        private CanvasViewModel CanvasVM => MainWindowVM.CanvasVM;

        public Border CanvasBorder
        {
            get { return (Border) GetValue(CanvasBorderProperty); }
            set { SetValue(CanvasBorderProperty, value); }
        }

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;

            _spaceDownTimer = new Stopwatch();

            // Registered with handledEventsToo set to true, so the shortcuts still run when a
            // child control has already marked the key event handled.
            _attachedElement.AddHandler(UIElement.KeyDownEvent, new KeyEventHandler(OnKeyDown), true);
            _attachedElement.AddHandler(UIElement.KeyUpEvent, new KeyEventHandler(OnKeyUp), true);
            // When the window loses focus, any key-up may never arrive here, so both overrides are
            // cleared on deactivation to avoid a stuck pan or crop mode.
            _attachedElement.Deactivated += OnDeactivated;
        }

        private bool FocusedElementIsTextBox()
        {
            IInputElement focusedElement = Keyboard.FocusedElement;
            return focusedElement is TextBox || focusedElement is RichTextBox;
        }

        /// <summary>
        ///     Event handler for when a key has been unpressed!
        /// </summary>
        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            // Do nothing if the main window shortcuts are turned off.
            // Note that this is deliberately ignored if the focused element is the text box.
            if (FocusedElementIsTextBox() ||
                !MainWindowVM.EnabledState.MainWindowKeyBindingsEnabled) return;

            // Crop mode lasts only while an Alt key is held; releasing any key with neither Alt
            // down ends it.
            if (!Keyboard.IsKeyDown(Key.LeftAlt) && !Keyboard.IsKeyDown(Key.RightAlt))
                CanvasVM.CropOverridden = false;

            // An elapsed time of zero means this Space press never started the timer, for example
            // because playback was paused on key-down, so that key-up is ignored.
            if (e.Key == Key.Space && _spaceDownTimer.ElapsedMilliseconds != 0)
            {
                CanvasVM.PanOverridden = false;

                // If the user held down the key for > 300ms,
                // then do nothing on keyup.
                if (_spaceDownTimer.ElapsedMilliseconds < 300 &&
                    !MainWindowVM.TimelineVM.IsPlaying)
                    if (MainWindowVM.PlayPauseCommand.CanExecute(null))
                        MainWindowVM.PlayPauseCommand.Execute(null);

                _spaceDownTimer.Reset();
            }
        }

        /// <summary>
        ///     Event handler for when a key has been pressed
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Auto-repeat key-downs are ignored so the hold timer is not restarted while Space is
            // held.
            if (e.IsRepeat) return;

            // Do nothing if the main window shortcuts are turned off.
            // Note that this is deliberately ignored if the focused element is the text box.
            if (FocusedElementIsTextBox() ||
                !MainWindowVM.EnabledState.MainWindowKeyBindingsEnabled) return;
            var isAltDown = Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt);
            var isSpaceDown = Keyboard.IsKeyDown(Key.Space);

            // Holding Alt and Space together cancels both modes instead of choosing one.
            if (isAltDown && isSpaceDown)
            {
                CanvasVM.CropOverridden = false;
                CanvasVM.PanOverridden = false;
            }
            else if (isAltDown)
            {
                // Focus is moved to the canvas so that it receives the mouse input for the
                // override.
                CanvasBorder.Child.Focus();
                CanvasVM.CropOverridden = true;
            }
            else if (e.Key == Key.Space)
            {
                if (MainWindowVM.TimelineVM.IsPlaying)
                {
                    // Space pauses at once on key-down; the timer is not started, so the matching
                    // key-up does nothing.
                    MainWindowVM.Pause();
                }
                else
                {
                    _spaceDownTimer.Start();
                    CanvasBorder.Child.Focus();
                    CanvasVM.PanOverridden = true;
                }
            }
        }

        private void OnDeactivated(object sender, EventArgs e)
        {
            CanvasVM.CropOverridden = false;
            CanvasVM.PanOverridden = false;
        }
    }
}
