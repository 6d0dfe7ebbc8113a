using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;

using NeverTranslateNS;
using WPFCommonControls.ExtensionMethods;

namespace WPFTimeline.ProductionWizardUI.AttachedBehaviors
{
    /// <summary>
    /// Sets up a focus behavior for frame rate combo boxes for produce wizard fps.  When the
    /// Combo box loses focus, save the sets the validation text to whatever it was when focus was
    /// gained, ensuring that inconsequential changes do not clear the validation on the control
    /// unless the user actually selects a new frame rate.
    /// </summary>
    public class FrameRateAttachedBehavior : Behavior<ComboBox>
    {
        /// <summary>
        /// The attached to element.
        /// </summary>
        private ComboBox _attachedElement;

        /// <summary>
        /// The last viewed valid text.
        /// </summary>
        private string _validText;

        #region Dependency Properties

        /// <summary>
        /// Usable to bind the value indicating if the combo box has errors.
        /// </summary>
        public static readonly DependencyProperty HasErrorsProperty =
            DependencyProperty.Register("HasErrors", typeof(bool),
            typeof(FrameRateAttachedBehavior), new PropertyMetadata(false));


        /// <summary>
        /// If we have errors, we need to reset valid text.
        /// </summary>
        public bool HasErrors
        {
            get { return (bool)this.GetValue(HasErrorsProperty); }
            set { this.SetValue(HasErrorsProperty, value); }
        }

        #endregion Dependency Properties

        /// <summary>
        /// Hooks the loaded, focus, selection and text input events of the combo box.
        /// </summary>
        protected override void OnAttached()
        {
            _attachedElement = this.AssociatedObject;

            _attachedElement.Loaded += OnLoaded;
            _attachedElement.LostFocus += OnLostFocus;
            _attachedElement.LostKeyboardFocus += OnKeyboardFocusLost;
            _attachedElement.SelectionChanged += OnSelectionChanged;
            // Registered with handledEventsToo set to true because the editable text box inside
            // the combo box marks text input as handled, which would otherwise hide it from this
            // handler.
            _attachedElement.AddHandler(TextBoxBase.TextInputEvent, new RoutedEventHandler( AttachedElementTextInput), true);
        }

        /// <summary>
        /// Hook loaded to set the initial valid text.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The data of the event.</param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Captured on Loaded rather than on attach because the combo box text is not populated
            // until the template and bindings are in place.
            this._validText = this._attachedElement.Text;
        }

        /// <summary>
        /// Hook lost focus to save any changes to the text.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            // Do not save changes if there are browsing popup is open or listbox text is focused.
            if(IsPopupOpen() || IsEditableTextBoxFocused())
            {
                return;
            }

            if( HasErrors )
            {
                _attachedElement.Text = this._validText;
            }

            ChangeTextZeroToAutomatic();
        }

        /// <summary>
        /// Hook to lost keyboard focus to save any changes to the text.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void OnKeyboardFocusLost(object sender, RoutedEventArgs e)
        {
            // Do not do anything if popup is open.
            if(IsPopupOpen())
            {
                return;
            }

            if( HasErrors )
            {
                _attachedElement.Text = this._validText;
            }

            ChangeTextZeroToAutomatic();
        }

        /// <summary>
        /// Hooked to a text input event to provide an explicit value here,
        /// rather than use a bound value
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void AttachedElementTextInput(object sender, RoutedEventArgs e)
        {
            if( !HasErrors )
            {
                // Each keystroke that leaves the box valid becomes the new revert target, so an
                // error reverts to the last valid text the user typed rather than to the text held
                // when focus arrived.
                _validText = _attachedElement.Text;
            }
        }


        /// <summary>
        /// Hooked to the selection changed event so that processing here is only based on the user explicitly,
        /// selecting a new frame rate value.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!HasErrors)
            {
                _validText = _attachedElement.Text;
            }
        }

        /// <summary>
        /// Check the popup and determines whether it is open.
        /// </summary>
        /// <returns>True, if popup is open, otherwise false</returns>
        private bool IsPopupOpen()
        {
            // Looks up the popup by its standard ComboBox template part name; a custom template
            // without that part makes this report closed.
            Popup playbackFilesPopup = this.AssociatedObject.FindChildInVisualTree<Popup>(
                child => (child as Popup).Name == NeverTranslateClass.NeverTranslate("PART_Popup"));

            if (playbackFilesPopup == null)
            {
                return false;
            }
                
            if (playbackFilesPopup.IsOpen)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines if the edit box portion of the combo box has focus.
        /// </summary>
        /// <returns>True, if the edit box has focus, otherwise false</returns>
        private bool IsEditableTextBoxFocused()
        {
            TextBox textBoxElement = this.AssociatedObject.FindChildInVisualTree<TextBox>(
                child => (child as TextBox).Name == NeverTranslateClass.NeverTranslate("PART_EditableTextBox"));

            if(textBoxElement == null)
                return false;

            if (textBoxElement.IsFocused)
                return true;

            return false;
        }

        /// <summary>
        /// If the focus is lost when text zero is set, need to change it to automatic.
        /// </summary>
        private void ChangeTextZeroToAutomatic()
        {
            TextBox textBoxElement = this.AssociatedObject.FindChildInVisualTree<TextBox>(
                                                                            child => (child as TextBox).Name == NeverTranslateClass.NeverTranslate("PART_EditableTextBox"));

            if(textBoxElement!= null)
            {
                // Text that is not an integer is left alone; only a value that parses to exactly
                // zero is mapped to the first item.
                int frameRate = -1;
                if (!int.TryParse(textBoxElement.Text, out frameRate))
                {
                    return;
                }

                // 0 Index is Automatic.
                if(frameRate == 0)
                    this.AssociatedObject.SelectedIndex = 0;
            }
        }
    }
}
