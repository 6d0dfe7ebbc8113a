/*
 * View model for a dialog with one text box and OK and Cancel buttons. The primary button may be
 * clicked only when the text is not blank and the text box carries no WPF validation error.
 * TextChangedCommand re-raises the primary command's CanExecuteChanged, so that check runs again
 * on each edit.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Prism.Commands;
using WPFSharedFiles.Dialogs;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Extensibility.Dialogs
{
    public class TextBoxDialogViewModel : ReusableDialogViewModel
    {
        /// <summary>
        /// Read only to check Validation.GetHasError. It may be null, in which case the box counts
        /// as valid.
        /// </summary>
        readonly TextBox _textBox;
        private string _labelForTextBox;
        int _maxLength;
        IEnumerable<ValidationRule> _validationRules;
        string _textBoxValue;
        public DelegateCommand TextChangedCommand { get;}
        public List<string> CollisionNames { get; }

        public TextBoxDialogViewModel(string headerText, string labelForTextBox, TextBox textBox,
                                      IEnumerable<ValidationRule> validationRules,
                                      int maxLength, string initialTextBoxValue)
        {
            CollisionNames = new List<string>();
            _validationRules = new List<ValidationRule>();
            _textBoxValue = string.Empty;
            _textBox = textBox;
            HeaderText = headerText;
            LabelForTextBox = labelForTextBox;
            ShowWindowCloseButton = true;
            ShowCheckbox = false;
            ShowPrimaryActionButton = true;
            ShowSecondaryActionButton = true;
            PrimaryButtonText = Resources.IDS_OK;
            SecondaryButtonText = Resources.IDS_Cancel;
            ValidationRules = validationRules;
            MaxLength = maxLength;
            TextBoxValue = initialTextBoxValue;
            // Built last because it binds to PrimaryButtonCommand from the base class. Executing
            // it does nothing except make the primary button re-query whether it may be clicked.
            TextChangedCommand = new DelegateCommand(PrimaryButtonCommand.RaiseCanExecuteChanged);
        }

        public string LabelForTextBox {
            get { return _labelForTextBox; }
            set { SetProperty(ref _labelForTextBox, value); }
        }

        public int MaxLength {
            get { return _maxLength; }
            set {
                SetProperty(ref _maxLength, value);
                    }
        }

        public IEnumerable<ValidationRule> ValidationRules {
            get { return _validationRules; }
            set { SetProperty(ref _validationRules, value); }
        }

        public string TextBoxValue {
            get { return _textBoxValue; }
            set { SetProperty(ref _textBoxValue, value); }
        }

        protected override bool PrimaryButtonCanClick()
        {
            // Whitespace-only text such as "   " fails before the validation check. Text such as
            // "abc" passes only if the text box has no validation error.
            return !string.IsNullOrWhiteSpace(TextBoxValue) && IsTextBoxValid();
        }

        private bool IsTextBoxValid() {
            if (_textBox == null)
            {
                return true;
            }
            return !Validation.GetHasError(_textBox);
        }
    }
}
