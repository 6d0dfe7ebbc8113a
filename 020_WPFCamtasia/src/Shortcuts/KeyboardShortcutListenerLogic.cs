/*
 * Turns main-window key events into canvas-mode overrides and playback control. Holding Alt turns
 * on the crop override. Holding Space turns on the pan override and moves keyboard focus to the
 * window, remembering the element that had it. A Space tap released within 300 ms may start
 * playback, and pressing Space during playback pauses it instead. HandleKeyDown and
 * WindowActivated both go through ChangeCanvasMode, while HandleKeyUp and WindowDeactivated clear
 * overrides; the stopwatch links each Space press to its release.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;
using WPFCommonFiles.Canvas;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.UI;
using WPFCommonFiles.Wrappers;

namespace WPFCamtasia.Shortcuts
{
    public class KeyboardShortcutListenerLogic
    {
        readonly IPlayerProvider _playerProvider;
        readonly ICanvasModeViewModel _canvasModeModifier;
        readonly IEnabledState _enabledState;
        readonly IStopwatch _stopwatchWrapper;
        readonly IKeyboard _keyboardWrapper;
        readonly IFocusManager _focusManagerWrapper;

        /// <summary>
        /// Element that had focus when Space was pressed; HandleKeyUp gives focus back to it. It
        /// stays set after being restored.
        /// </summary>
        IInputElement _controlFocusedBeforeSpaceKey;

        public KeyboardShortcutListenerLogic(IPlayerProvider playerProvider, ICanvasModeViewModel canvasModeModifier, IEnabledState enabledState,
                                             IKeyboard keyboardWrapper, IFocusManager focusManagerWrapper, IStopwatch stopwatchWrapper)
        {
            _playerProvider = playerProvider ?? throw new ArgumentNullException(nameof(playerProvider));
            _canvasModeModifier = canvasModeModifier ?? throw new ArgumentNullException(nameof(canvasModeModifier));
            _enabledState = enabledState ?? throw new ArgumentNullException(nameof(enabledState));
            _keyboardWrapper = keyboardWrapper ?? throw new ArgumentNullException(nameof(keyboardWrapper));
            _focusManagerWrapper = focusManagerWrapper ?? throw new ArgumentNullException(nameof(focusManagerWrapper));
            _stopwatchWrapper = stopwatchWrapper ?? throw new ArgumentNullException(nameof(stopwatchWrapper));
        }

        public void HandleKeyUp(Key key, Window window)
        {
            if (!_enabledState.MainWindowKeyBindingsEnabled)
            {
                return;
            }
            // Runs for any released key, so releasing the last held Alt ends the crop override set
            // in ChangeCanvasMode.
            if (!(_keyboardWrapper.IsKeyDown(Key.LeftAlt) || _keyboardWrapper.IsKeyDown(Key.RightAlt)))
            {
                _canvasModeModifier.CropOverridden = false;
            }
            if (key == Key.Space)
            {
                // A focused control that claims Space keeps the release to itself, with no pan,
                // playback or focus change.
                if (FocusController.FocusedControlHasInputPriorityForKey(_keyboardWrapper.FocusedElement, key))
                {
                    return;
                }
                // Non-zero only if the matching press started timing, which happens only when
                // playback was stopped. Example: press, release after 180 ms, playback stopped and
                // allowed, so pan ends and Play is called. Release after 450 ms only ends the pan.
                if (_stopwatchWrapper.ElapsedMilliseconds != 0)
                {
                    _canvasModeModifier.PanOverridden = false;
                    if (_stopwatchWrapper.ElapsedMilliseconds < 300 && (!_playerProvider.IsPlaying() && _playerProvider.CanPlayPause()))
                    {
                        _playerProvider.Play();
                    }
                    // Resetting lets the zero check above tell whether a fresh press has started
                    // timing.
                    _stopwatchWrapper.Reset();
                }
                // Restores focus both in the window's focus scope and as keyboard focus, undoing
                // the move made on the Space press.
                if (_controlFocusedBeforeSpaceKey != null)
                {
                    var focusScope = _focusManagerWrapper.GetFocusScope(window);
                    _focusManagerWrapper.SetFocusedElement(focusScope, _controlFocusedBeforeSpaceKey);
                    _keyboardWrapper.Focus(_controlFocusedBeforeSpaceKey);
                }
            }
        }

        /// <summary>
        /// Auto-repeats are dropped so that holding Space does not overwrite the saved element with
        /// the window or restart the stopwatch.
        /// </summary>
        public void HandleKeyDown(bool isRepeat, Window window)
        {
            if (isRepeat)
            {
                return;
            }
            ChangeCanvasMode(window);
        }

        /// <summary>
        /// Reads the live key state rather than the triggering key, so keys already held at window
        /// activation also take effect. Precedence: Alt+Space, then Alt+Shift, then Alt, then
        /// Space.
        /// </summary>
        void ChangeCanvasMode(Window window)
        {
            if (!_enabledState.MainWindowKeyBindingsEnabled)
            {
                return;
            }
            var altPressed = _keyboardWrapper.IsKeyDown(Key.LeftAlt) || _keyboardWrapper.IsKeyDown(Key.RightAlt);
            var spacePressed = _keyboardWrapper.IsKeyDown(Key.Space);
            var shiftPressed = _keyboardWrapper.IsKeyDown(Key.LeftShift) || _keyboardWrapper.IsKeyDown(Key.RightShift);
            // Checked for Space whatever key was pressed, so a control claiming Space blocks the
            // Alt handling too.
            if (FocusController.FocusedControlHasInputPriorityForKey(_keyboardWrapper.FocusedElement, Key.Space))
            {
                return;
            }
            // Alt together with Space leaves neither crop nor pan active.
            if (altPressed && spacePressed)
            {
                _canvasModeModifier.CropOverridden = false;
                _canvasModeModifier.PanOverridden = false;
                return;
            }
            if (altPressed && shiftPressed)
            {
                _canvasModeModifier.CropOverridden = false;
                return;
            }
            if (altPressed)
            {
                _canvasModeModifier.CropOverridden = true;
                return;
            }
            // Checking this last to avoid below code changing keyboard focus.
            if (spacePressed)
            {
                // The current element is saved before focus moves, so HandleKeyUp can give it
                // back.
                var focusScope = _focusManagerWrapper.GetFocusScope(window);
                _controlFocusedBeforeSpaceKey = _keyboardWrapper.FocusedElement;
                _focusManagerWrapper.SetFocusedElement(focusScope, window);
                _keyboardWrapper.Focus(window);

                // A press during playback only pauses. The stopwatch stays at zero, so the release
                // neither ends a pan nor plays.
                if (_playerProvider.IsPlaying())
                {
                    _playerProvider.Pause();
                    return;
                }
                // HandleKeyUp compares the time since this point against 300 ms.
                _stopwatchWrapper.Start();
                _canvasModeModifier.PanOverridden = true;
            }
        }

        /// <summary>
        /// Keys held while the window was inactive apply as soon as it is activated again.
        /// </summary>
        public void WindowActivated(Window window)
        {
            // If no key is pressed, leave default stance
            ChangeCanvasMode(window);
        }

        /// <summary>
        /// Drops both overrides so they do not stay on while the window is inactive.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedMember.Global", Justification = "Called from XAML")]
        public void WindowDeactivated()
        {
            _canvasModeModifier.CropOverridden = false;
            _canvasModeModifier.PanOverridden = false;
        }
    }
}
