/*
 * Reports a FrameworkElement's edits to its DataContext when that DataContext implements
 * IFocusReporter. Gaining focus starts an edit, losing focus ends it without cancel, and a mouse
 * press while focused ends the edit and starts a new one. Each call carries the element's freeze
 * type, and the shared _hasFocus flag records whether an edit is open.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using WPFCommonFiles.AttachedProperties;
using WPFCommonFiles.Interfaces;
using FreezeType = InteropDependencies.Project.FreezeType;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class FocusChangeReporter : Behavior<FrameworkElement>
    {
        private FrameworkElement _attachedElement;
        private bool _hasFocus = false;
        private FreezeType _freezeType;

        public IFocusReporter FocusReporterVM
        {
            get
            {
                // Looked up on each event, so a later DataContext change is seen; when it is null,
                // every handler does nothing.
                return _attachedElement.DataContext as IFocusReporter;
            }
        }

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;

            // Passing true also delivers presses that the element has already marked handled.
            _attachedElement.AddHandler(Mouse.PreviewMouseDownEvent, new MouseButtonEventHandler(AttachedElementPreviewMouseDown), true);

            // Logical and keyboard focus events both arrive here, and _hasFocus keeps
            // StartControlEdit to one call.
            _attachedElement.GotFocus += AttachedElementGotFocus;
            _attachedElement.GotKeyboardFocus += AttachedElementGotFocus;
            _attachedElement.LostFocus += AttachedElementLostFocus;
            _attachedElement.LostKeyboardFocus += AttachedElementLostFocus;

            // Read once at attach time, so later changes to the attached value are not seen.
            _freezeType = (FreezeType)_attachedElement.GetValue(FreezeCategory.CategoryProperty);
            _hasFocus = false;
        }

        void AttachedElementPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (FocusReporterVM == null)
            {
                return;
            }

            if (_hasFocus)
            {
                FocusReporterVM.EndControlEdit(_freezeType, false);
                FocusReporterVM.StartControlEdit(_freezeType);
            }
        }

        private void AttachedElementGotFocus(object sender, RoutedEventArgs e)
        {
            if (FocusReporterVM == null)
            {
                return;
            }

            if (_hasFocus) return;

            FocusReporterVM.StartControlEdit(_freezeType);
            _hasFocus = true;
        }

        private void AttachedElementLostFocus(object sender, RoutedEventArgs e)
        {
            if (FocusReporterVM == null)
            {
                return;
            }

            FocusReporterVM.EndControlEdit(_freezeType, false);
            _hasFocus = false;
        }
    }
}
