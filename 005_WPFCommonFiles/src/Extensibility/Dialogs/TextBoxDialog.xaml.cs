using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Data;
using WPFSharedFiles.Dialogs;
using NeverTranslateNS;

namespace WPFCommonFiles.Extensibility.Dialogs
{
    public partial class TextBoxDialog
    {
        public TextBoxDialog(string headerText, string labelForTextBox,
                             IEnumerable<ValidationRule> validationRules, int maxLength,
                             string initialTextBoxValue)
        {
            // InitializeComponent must run first, because the named TextBox exists only after
            // that.
            InitializeComponent();
            // If the lookup fails, textBox is null, and the view model then skips the binding
            // validation check.
            var textBox = FindName(NeverTranslateClass.NeverTranslate("Part_TextBox")) as TextBox;
            ViewModel = new TextBoxDialogViewModel(headerText,
                    labelForTextBox, textBox, validationRules, maxLength, initialTextBoxValue);
            // The rules check the text box's binding, so a failing rule sets the box's validation
            // error that keeps the primary button disabled.
            var binding = BindingOperations.GetBinding(Part_TextBox, TextBox.TextProperty);
            foreach (var rule in ((TextBoxDialogViewModel)ViewModel).ValidationRules ?? [])
            {
                binding.ValidationRules.Add(rule);
            }
        }

        /// <summary>
        /// Each edit re-checks whether the primary button may be clicked.
        /// </summary>
        private void Part_TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            (ViewModel as TextBoxDialogViewModel)?.TextChangedCommand.Execute();
        }
    }

}
