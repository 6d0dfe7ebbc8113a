using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace WPFTimeline.ProductionWizardUI.AttachedBehaviors
{
    /// <summary>
    /// Ensures that linked text box values will revert to previous values when the focus changes from the
    /// associated text box and it and the linked text boxes all are (or any of the linked text boxes are) not valid.
    /// </summary>
    internal class RevertTextBoxLinkedValuesOnFocusLostBehavior:Behavior<TextBox>
    {

        #region Dependency Properties

        /// <summary>
        /// Usable to bind a collection of Linked Text Box Controls to the attached behavior.  The collection must be of type
        /// <see cref="LinkedTextBoxInfoCollection"/>
        /// </summary>
        public static readonly DependencyProperty LinkedControlsProperty =
            DependencyProperty.Register("LinkedControls", typeof(LinkedTextBoxInfoCollection),
            typeof(RevertTextBoxLinkedValuesOnFocusLostBehavior), new PropertyMetadata(new LinkedTextBoxInfoCollection()));

        /// <summary>
        /// Usable to bind the value indicating if the associated textbox consuming this behavior has errors.
        /// </summary>
        public static readonly DependencyProperty HasErrorsProperty =
            DependencyProperty.Register("HasErrors", typeof(bool),
            typeof(RevertTextBoxLinkedValuesOnFocusLostBehavior), new PropertyMetadata(false));

        /// <summary>
        /// Usable to bind the initial valid value of the textbox consuming this behavior.
        /// </summary>
        public static readonly DependencyProperty InitialValidValueProperty =
            DependencyProperty.Register("InitialValidValue", typeof(string),
            typeof(RevertTextBoxLinkedValuesOnFocusLostBehavior),
            new PropertyMetadata(string.Empty,
                new PropertyChangedCallback(OnInitalValidValueChanged)));

        /// <summary>
        /// Usable to bind to if the calculation should be suppressed.  Useful when other views may want to recalculate
        /// linked values when they change.
        /// </summary>
        public static readonly DependencyProperty SuppressLinkedCalculationProperty =
            DependencyProperty.Register("SuppressLinkedCalculation", typeof(bool),
            typeof(RevertTextBoxLinkedValuesOnFocusLostBehavior), new PropertyMetadata(false));

        /// <summary>
        /// Usable to bind to a lost focus command if the attached behavior should execute a command
        /// on lost focus.  Allows for safe command execution on errored text box items.
        /// </summary>
        public static readonly DependencyProperty LostFocusCommandProperty =
            DependencyProperty.Register("LostFocusCommand", typeof(ICommand),
            typeof(RevertTextBoxLinkedValuesOnFocusLostBehavior), 
            new PropertyMetadata(null));

        #endregion Dependency Properties

        #region Event Reactions

        /// <summary>
        /// Reverts the value if the text box's initial valid value is changed.
        /// </summary>
        /// <param name="sender">This behavior</param>
        /// <param name="e">Not Used</param>
        private static void OnInitalValidValueChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Fires whenever the bound initial value changes, so a later rebinding also resets the
            // revert target, not only the value seen at initialization.
            var behavior = (RevertTextBoxLinkedValuesOnFocusLostBehavior)sender;
            behavior.ValidText = behavior.InitialValidValue;
        }

        #endregion Event Reactions

        #region Behavior implementation

        /// <summary>
        /// Default Constructor
        /// </summary>
        public RevertTextBoxLinkedValuesOnFocusLostBehavior()
        {
            // Gives each instance its own collection; the shared default in the property metadata
            // would otherwise be one collection used by every behavior instance.
            this.LinkedControls = new LinkedTextBoxInfoCollection();
        }

        /// <summary>
        /// Performs setup when the behavior is attached to the actual text box control in XAML.
        /// </summary>
        protected override void OnAttached()
        {
            // Get initial values
            this.AssociatedObject.Initialized += new EventHandler(this.OnInitialized);
            // Valid values are captured on focus gain, so a revert returns to whatever was valid
            // when editing began rather than to the initial value.
            this.AssociatedObject.GotFocus += new RoutedEventHandler(this.OnGotFocus);
            this.AssociatedObject.LostFocus += new RoutedEventHandler(this.OnLostFocus);
            // Both logical and keyboard focus loss are hooked, so a single focus change can run
            // the revert twice; the second pass writes the same saved values again.
            this.AssociatedObject.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(this.OnLostFocus);
        }

        #endregion Behavior implementation

        #region Properties

        /// <summary>
        /// Collection of any text boxes that are linked to this value that should have their contents reset as well.
        /// </summary>
        public LinkedTextBoxInfoCollection LinkedControls
        {
            get { return (LinkedTextBoxInfoCollection)this.GetValue(LinkedControlsProperty); }
            set { this.SetValue(LinkedControlsProperty, value); }
        }

        /// <summary>
        /// The last valid value for the associated text box acting with this behavior.
        /// </summary>
        private string ValidText { get; set; }
        
        /// <summary>
        /// Represents if the associated text box has errors or not.
        /// </summary>
        public bool HasErrors
        {
            get { return (bool)this.GetValue(HasErrorsProperty); }
            set { this.SetValue(HasErrorsProperty, value); }
        }

        /// <summary>
        /// The initial valid value of the associated text box consuming this behavior.
        /// </summary>
        public string InitialValidValue
        {
            get { return (string)this.GetValue(InitialValidValueProperty); }
            set { this.SetValue(InitialValidValueProperty, value); }
        }


        /// <summary>
        /// If this value is true, we are culling the validation logic based on another
        /// execution of the command triggered before command lest focus, since we are executing
        /// a command on lost focus in this control.
        /// </summary>
        public bool SuppressLinkedCalculation
        {
            get { return (bool)this.GetValue(SuppressLinkedCalculationProperty); }
            set { this.SetValue(SuppressLinkedCalculationProperty, value); }
        }

        /// <summary>
        /// A command to execute when the text box linked behavior loses focus.  Allows for consuming code to know when the 
        /// attached to textbox lost focus.  Doesn't execute if there are errors, or linked linked control errors.
        /// </summary>
        public ICommand LostFocusCommand
        {
            get { return (ICommand)this.GetValue(LostFocusCommandProperty); }
            set { this.SetValue(LostFocusCommandProperty, value); }
        }

        #endregion Properties

        #region Event Reactions

        /// <summary>
        /// Ensures that the initial valid values are recorded correctly.
        /// </summary>
        /// <param name="sender">Whatever the behavior is attached to - should be a TextBox control instance</param>
        /// <param name="e">Not Used</param>
        private void OnInitialized(object sender, EventArgs e)
        {
            // Seeds the revert targets before any focus event, so losing focus before ever gaining
            // it still reverts to the bound initial values.
            this.ValidText = this.InitialValidValue;
            foreach (var control in this.LinkedControls)
            {
                control.LinkedValidText = control.InitialValidLinkedValue;
            }
        }

        /// <summary>
        /// Records when a text box consuming this behavior gets focus.  If no error exist, records the current value
        /// from all affected text boxes as a valid value
        /// </summary>
        /// <param name="sender">Whatever the behavior is attached to - should be a Text box control instance</param>
        /// <param name="e">Not Used</param>
        private void OnGotFocus(object sender, RoutedEventArgs e)
        {
            // While errors are present the previous valid snapshot is kept; otherwise an invalid
            // entry would become the value to revert to.
            if (!this.HasErrors)
            {
                this.ValidText = this.AssociatedObject.Text;
                foreach (var control in this.LinkedControls)
                {
                    control.LinkedValidText = control.LinkedValue;
                }
            }
        }

        /// <summary>
        /// Attempts to revert any value if the associated text box has an error 
        /// </summary>
        /// <param name="sender">Whatever the behavior is attached to - should be a TextBos control instance</param>
        /// <param name="e">Unused</param>
        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            // One errored linked box is enough to revert the associated box and every linked box
            // together, keeping the linked values consistent.
            var linkedTextBoxesHaveErrors = this.LinkedControls.Any(control => control.LinkedHasErrors);

            //If either the associated text box or its linked controls are not valid, revert them all.
            if (this.HasErrors || linkedTextBoxesHaveErrors)
            {
                // Raised around the writes so bound consumers can skip recalculating linked values
                // from each partially restored text; it must be cleared afterwards or later edits
                // stay suppressed.
                this.SuppressLinkedCalculation = true;
                this.AssociatedObject.Text = this.ValidText;
                foreach (var control in this.LinkedControls)
                {
                    control.LinkedValue = control.LinkedValidText;
                }
                this.SuppressLinkedCalculation = false;
            }
            else
            {
                // The command runs only when neither the associated box nor any linked box has
                // errors, and only if it reports it can execute.
                if (this.LostFocusCommand != null && this.LostFocusCommand.CanExecute(null))
                {
                    this.LostFocusCommand.Execute(null);
                }
            }
        }

        #endregion Event Reactions

    }
}
