/*
 * Dialog content for a plain message. Each of the four constructors loads the XAML and then
 * assigns a MessageContentViewModel built from the same arguments. The overloads differ only in
 * how many button captions they pass on, and the view model decides the defaults and which buttons
 * show.
 */
using System.Windows;
using WPFSharedFiles.Dialogs;

namespace CamtasiaRecorder.Dialogs
{
    /// <summary>
    ///     Interaction logic for MessageContent.xaml
    /// </summary>
    public partial class MessageContent : ReusableDialogContent
    {
        /// <summary>
        /// Single-button form; the view model supplies the localized OK caption.
        /// </summary>
        public MessageContent(string message, MessageBoxImage messageImage)
        {
            this.InitializeComponent();
            this.ViewModel = new MessageContentViewModel(message, messageImage);
        }

        public MessageContent(string message, MessageBoxImage messageImage, string primaryButtonText)
        {
            this.InitializeComponent();
            this.ViewModel = new MessageContentViewModel(message, messageImage, primaryButtonText);
        }

        public MessageContent(string message, MessageBoxImage messageImage, string primaryButtonText, string secondaryButtonText)
        {
            this.InitializeComponent();
            this.ViewModel = new MessageContentViewModel(message, messageImage, primaryButtonText, secondaryButtonText);
        }

        /// <summary>
        /// A null or empty second or third caption hides that button.
        /// </summary>
        public MessageContent(string message, MessageBoxImage messageImage, string primaryButtonText, string secondaryButtonText, string thirdButtonText)
        {
            this.InitializeComponent();
            this.ViewModel = new MessageContentViewModel(message, messageImage, primaryButtonText, secondaryButtonText, thirdButtonText);
        }
    }
}
