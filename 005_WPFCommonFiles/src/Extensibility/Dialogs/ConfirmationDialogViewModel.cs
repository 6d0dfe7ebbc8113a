using NeverTranslateNS;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Extensibility.Dialogs
{
    /// <summary>
    /// A modal prompt with confirm and cancel buttons. The close and minimize buttons are hidden,
    /// so the user must choose one of the two.
    /// </summary>
    public class ConfirmationDialogViewModel : ReusableDialogViewModel
    {
        /// <summary>
        /// Create a dialog that displays confirmation prompting
        /// </summary>
        /// <param name="content">The text to display in the body of the dialog</param>
        /// <param name="primaryButtonContent">The text to display on the confirm button</param>
        /// <param name="secondaryButtonContent">The text to display on the cancel button</param>
        /// <param name="headerText">The text to display in the header of the dialog</param>
        public ConfirmationDialogViewModel(string content, string primaryButtonContent, string secondaryButtonContent,
                                           string headerText)
        {
            ShowWindowCloseButton = false;
            ShowCheckbox = false;
            ShowPrimaryActionButton = true;
            ShowSecondaryActionButton = true;
            PrimaryButtonText = primaryButtonContent;
            SecondaryButtonText = secondaryButtonContent;
            HeaderText = headerText;
            Content = content;
            ShowWindowMinimizeButton = false;
        }

        /// <summary>
        /// Create a dialog that displays confirmation prompting
        /// </summary>
        /// <param name="content">The text to display in the body of the dialog</param>
        /// <param name="primaryButtonContent">The text to display on the confirm button</param>
        /// <param name="secondaryButtonContent">The text to display on the cancel button</param>
        /// <param name="headerText">The text to display in the header of the dialog</param>
        /// <param name="checkBoxContent">The text to display next to the checkbox</param>
        public ConfirmationDialogViewModel(string content, string primaryButtonContent, string secondaryButtonContent,
                                           string headerText, string checkBoxContent)
        {
            ShowWindowCloseButton = false;
            ShowCheckbox = false;
            ShowPrimaryActionButton = true;
            ShowSecondaryActionButton = true;
            PrimaryButtonText = primaryButtonContent;
            SecondaryButtonText = secondaryButtonContent;
            HeaderText = headerText;
            Content = content;
            // This overload shows the checkbox. The earlier false assignment is overwritten here.
            ShowCheckbox = true;
            CheckboxText = checkBoxContent;
            ShowWindowMinimizeButton = false;
        }

        public string Content { get; private set; }
    }
}
