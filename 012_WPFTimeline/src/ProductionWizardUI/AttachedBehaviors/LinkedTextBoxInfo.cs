/*
 * Carries bindable facts about a linked text box: its error flag, its current value and an initial
 * valid value. Deriving from Freezable lets it sit in a FreezableCollection and take bindings, and
 * CreateInstanceCore supplies the new instance that Freezable needs for clones. Setting
 * InitialValidLinkedValue copies that value into LinkedValidText.
 */
using System.Windows;

namespace WPFTimeline.ProductionWizardUI.AttachedBehaviors
{
    public class LinkedTextBoxInfo : Freezable
    {
        protected override Freezable CreateInstanceCore()
        {
            return new LinkedTextBoxInfo();
        }

        /// <summary>
        /// Plain CLR property with no change notification; within this class only the
        /// InitialValidLinkedValue callback writes it.
        /// </summary>
        public string LinkedValidText { get; set; }

        public bool LinkedHasErrors
        {
            get { return (bool)GetValue(LinkedHasErrorsProperty); }
            set { SetValue(LinkedHasErrorsProperty, value); }
        }

        public static readonly DependencyProperty LinkedHasErrorsProperty =
            DependencyProperty.Register("LinkedHasErrors", typeof(bool),
            typeof(LinkedTextBoxInfo), new PropertyMetadata(false));

        public string LinkedValue
        {
            get { return (string)GetValue(LinkedValueProperty); }
            set { SetValue(LinkedValueProperty, value); }
        }

        public static readonly DependencyProperty LinkedValueProperty =
            DependencyProperty.Register("LinkedValue", typeof(string),
            typeof(LinkedTextBoxInfo), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Runs only on an actual change, so the string.Empty default never triggers it:
        /// LinkedValidText stays null until a different value, such as "720", is set.
        /// </summary>
        private static void OnInitalValidValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LinkedTextBoxInfo linkedTextBoxInfo = (LinkedTextBoxInfo)d;
            linkedTextBoxInfo.LinkedValidText = linkedTextBoxInfo.InitialValidLinkedValue;
        }
        public string InitialValidLinkedValue
        {
            get { return (string)GetValue(InitialValidLinkedValueProperty); }
            set { SetValue(InitialValidLinkedValueProperty, value); }
        }

        public static readonly DependencyProperty InitialValidLinkedValueProperty =
            DependencyProperty.Register("InitialValidLinkedValue", typeof(string),
            typeof(LinkedTextBoxInfo), new PropertyMetadata(string.Empty, OnInitalValidValueChanged));
    }
}
