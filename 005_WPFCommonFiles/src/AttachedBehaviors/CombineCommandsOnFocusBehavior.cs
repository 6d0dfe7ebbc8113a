/*
 * Ties a framework element's focus to a command combiner taken from its data context, so that
 * commands run while the element has focus are grouped together. The behavior sends mouse-down,
 * focus and data-context events into a small logic object, which tracks whether focus is held so
 * that each BeginCommandCombining is matched by one EndCommandCombining. The logic exists only
 * while the DataContext implements IControlCommandCombinerProvider, and until then every handler
 * does nothing. When the data context changes, the open group on the old combiner is ended before
 * the logic is rebuilt for the new one.
 */
using System;
using System.Windows;
using System.Windows.Input;
using InteropDependencies.Project;
using Microsoft.Xaml.Behaviors;
using WPFCommonFiles.Interfaces;
using InputMouse = System.Windows.Input.Mouse;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class CombineCommandsOnFocusBehavior : Behavior<FrameworkElement>
    {
        private CombineCommandsOnFocusBehaviorLogic _logic;

        protected override void OnAttached()
        {
            // handledEventsToo is true so that presses already marked handled by child controls,
            // such as sliders or buttons, still reach this handler.
            AssociatedObject.AddHandler(InputMouse.PreviewMouseDownEvent, new MouseButtonEventHandler(AttachedElementPreviewMouseDown),
                handledEventsToo: true);
            // Logical and keyboard focus events both go to the same handlers, and the _hasFocus
            // guard in the logic turns the second notification of a pair into a no-op.
            AssociatedObject.GotFocus += AttachedElementGotFocus;
            AssociatedObject.GotKeyboardFocus += AttachedElementGotFocus;
            AssociatedObject.LostFocus += AttachedElementLostFocus;
            AssociatedObject.LostKeyboardFocus += AttachedElementLostFocus;
            AssociatedObject.DataContextChanged += DataContextChanged;
        }

        /// <summary>
        /// The logic is built lazily, only once the data context provides a combiner, and is
        /// rebuilt whenever the data context changes.
        /// </summary>
        private void DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The old logic is ended first so that the previous combiner's open group is closed
            // before its logic object is dropped.
            _logic?.EndCommandCombingOnLostFocus();
            _logic = null;
            CreateLogicIfNecessary();
            // If focus is already inside the element, no GotFocus event will arrive for the new
            // context, so combining starts on the new combiner right away.
            if (AssociatedObject.IsKeyboardFocusWithin)
            {
                _logic?.StartCommandCombiningOnFocus();
            }
        }

        private void AttachedElementPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            CreateLogicIfNecessary();
            _logic?.StartCommandCombiningOnMouseDown();
        }

        private void AttachedElementGotFocus(object sender, RoutedEventArgs e)
        {
            CreateLogicIfNecessary();
            _logic?.StartCommandCombiningOnFocus();
        }

        private void AttachedElementLostFocus(object sender, RoutedEventArgs e)
        {
            _logic?.EndCommandCombingOnLostFocus();
        }

        /// <summary>
        /// This returns without building when logic already exists or when the data context is not
        /// a provider, which is why callers use _logic?.
        /// </summary>
        private void CreateLogicIfNecessary()
        {
            if (_logic is not null || AssociatedObject.DataContext is not IControlCommandCombinerProvider provider)
            {
                return;
            }

            _logic = new CombineCommandsOnFocusBehaviorLogic(provider.ControlCommandCombiner);
        }
    }

    /// <summary>
    /// Keeps a focus flag so that calls to the combiner stay paired: Begin once on gaining focus
    /// and End once on losing it.
    /// </summary>
    public class CombineCommandsOnFocusBehaviorLogic
    {
        private readonly IControlCommandCombiner _controlCommandCombiner;

        /// <summary>
        /// This is true from the Begin on focus until the End on lost focus.
        /// </summary>
        private bool _hasFocus;

        public CombineCommandsOnFocusBehaviorLogic(IControlCommandCombiner controlCommandCombiner)
        {
            _controlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
        }

        public void StartCommandCombiningOnMouseDown()
        {
            // A click that is the one giving the element focus is left to
            // StartCommandCombiningOnFocus, so the group is not begun twice.
            if (!_hasFocus)
            {
                return;
            }
            // This resets the command combining if we already had focus, such as when
            // clicking between separate sliders or buttons.
            _controlCommandCombiner.EndCommandCombining(false);
            _controlCommandCombiner.BeginCommandCombining();
        }

        public void StartCommandCombiningOnFocus()
        {
            // This guard ignores the second focus event of a pair, for example GotKeyboardFocus
            // arriving after GotFocus.
            if (_hasFocus)
            {
                return;
            }
            _controlCommandCombiner.BeginCommandCombining();
            _hasFocus = true;
        }

        public void EndCommandCombingOnLostFocus()
        {
            // Lost focus without an earlier start does nothing, so End is never called without a
            // matching Begin.
            if (!_hasFocus)
            {
                return;
            }
            _controlCommandCombiner.EndCommandCombining(false);
            _hasFocus = false;
        }
    }
}
