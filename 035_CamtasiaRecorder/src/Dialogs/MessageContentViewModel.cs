/*
 * View model for a message dialog that holds the message text and an icon; button captions and
 * visibility flags are set through the base dialog view model. The three shorter constructors
 * chain into the five-argument one and fill missing captions with the localized OK text or empty
 * strings. The five-argument constructor stores the text, derives which extra buttons show, and
 * converts the message box kind into a system icon.
 */
using CamtasiaRecorder.Properties;
using System.Windows;
using WPFCommonControls.ExtensionMethods;
using WPFSharedFiles.Dialogs;
using ImageSource = System.Windows.Media.ImageSource;

namespace CamtasiaRecorder.Dialogs
{
    public class MessageContentViewModel : ReusableDialogViewModel
    {
        #region Properties

        private string _MessageText;
        public string MessageText
        {
            get => _MessageText;
            set => SetProperty(ref _MessageText, value, nameof(MessageText));
        }

        private ImageSource _MessageImageSource;
        public ImageSource MessageImageSource
        {
            get => _MessageImageSource;
            set => SetProperty(ref _MessageImageSource, value, nameof(MessageImageSource));
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Defaults to a single OK button, because the empty second and third captions leave those
        /// buttons hidden.
        /// </summary>
        public MessageContentViewModel(string message, MessageBoxImage messageImage) 
            : this(message, messageImage, Resources.IDS_Button_OK, string.Empty, string.Empty)
        {
        }

        public MessageContentViewModel(string message, MessageBoxImage messageImage, string primaryButtonText) 
            : this(message, messageImage, primaryButtonText, string.Empty, string.Empty)
        {
        }

        public MessageContentViewModel(string message, MessageBoxImage messageImage, string primaryButtonText, string secondaryButtonText) 
            : this(message, messageImage, primaryButtonText, secondaryButtonText, string.Empty)
        {
        }

        public MessageContentViewModel(string message, MessageBoxImage messageImage, string primaryButtonText, string secondaryButtonText, string thirdButtonText)
        {
            this.MessageText = message;

            PrimaryButtonText = primaryButtonText;

            // A button shows only when its caption has text. For example, captions "Yes", "No" and
            // "" show two buttons and hide the third.
            ShowSecondaryActionButton = !string.IsNullOrEmpty(secondaryButtonText);
            SecondaryButtonText = secondaryButtonText;

            ShowThirdActionButton = !string.IsNullOrEmpty(thirdButtonText);
            ThirdButtonText = thirdButtonText;

            SetImageSource(messageImage);
        }

        #endregion Constructors

        /// <summary>
        /// Error, Exclamation, Question and Information each get the matching system icon,
        /// converted for WPF. The aliases Hand, Stop, Warning and Asterisk share those enum values
        /// and land on the same cases, while None and any other value give no image.
        /// </summary>
        private void SetImageSource(MessageBoxImage image)
        {
            switch (image)
            {
                case MessageBoxImage.Error:
                    this.MessageImageSource = System.Drawing.SystemIcons.Error.ToBitmap().ConvertToImageSource();
                    break;

                case MessageBoxImage.Exclamation:
                    this.MessageImageSource = System.Drawing.SystemIcons.Warning.ToBitmap().ConvertToImageSource();
                    break;

                case MessageBoxImage.Question:
                    this.MessageImageSource = System.Drawing.SystemIcons.Question.ToBitmap().ConvertToImageSource();
                    break;

                case MessageBoxImage.Information:
                    this.MessageImageSource = System.Drawing.SystemIcons.Information.ToBitmap().ConvertToImageSource();
                    break;

                default:
                    this.MessageImageSource = null;
                    break;
            }
        }
    }
}
