/*
 * View model for a message box dialog built on ReusableDialogViewModel. It holds the message, its
 * image, up to three button texts with optional actions, an automation id, and two optional help
 * links. Each public constructor funnels through the protected one, which creates the link
 * commands, and then calls ConfigureContent. ConfigureContent sets the texts and decides from them
 * which of the secondary and third buttons are visible. Each button override runs its stored
 * action first and then the base handler.
 */
using System;
using InteropDependencies.ExternalWebAccess;
using Prism.Commands;
using WPFCommonFiles.DataTypes;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.ViewModel
{
    /// <summary>
    /// View model of a MessageBoxContent: a message with its image, and up to three buttons whose
    /// optional handlers run before the dialog closes.
    /// </summary>
    public class MessageBoxViewModel : ReusableDialogViewModel
    {
        /// <summary>
        /// Passed as the secondary button text when a message box has only one button.
        /// </summary>
        public const string NoSecondaryButton = "";

        /// <summary>
        /// The gate may be null, as the constructors without one pass null.
        /// </summary>
        private readonly IUrlLauncherGate _urlGate;
        private Action _primaryButtonHandler;
        private Action _secondaryButtonHandler;
        private Action _thirdButtonHandler;
        private string _message;
        private MessageBoxContentImage _messageImage;

        protected MessageBoxViewModel(IUrlLauncherGate urlGate)
        {
            _urlGate = urlGate;
            // Because of the null-conditional calls, both link commands do nothing when no gate
            // was given.
            SupportLinkCommand = new DelegateCommand(() => _urlGate?.LaunchSupport());
            FileFormatSupportLinkCommand = new DelegateCommand(() => _urlGate?.LaunchOnlineHelp(HelpTopics.HELP_WIN_SUPPORTED_FORMATS));
        }

        public MessageBoxViewModel(IUrlLauncherGate urlGate, string message, MessageBoxContentImage messageImage, bool showSupportLink, bool showFileFormatSupportLink)
            : this(urlGate)
        {
            ConfigureContent(message, messageImage, string.Empty, null, NoSecondaryButton);
            ShowSupportLink = showSupportLink;
            ShowFileFormatSupportLink = showFileFormatSupportLink;
        }

        /// <summary>
        /// Without a gate, both links are turned off and their commands would do nothing anyway.
        /// </summary>
        public MessageBoxViewModel(string message, MessageBoxContentImage messageImage)
            : this(null, message, messageImage, false, false)
        {
        }

        public MessageBoxViewModel(string header, string message, MessageBoxContentImage messageImage)
            : this(null)
        {
            // No links are shown, because ShowSupportLink and ShowFileFormatSupportLink keep their
            // default of false.
            ConfigureContent(message, messageImage, header, null, NoSecondaryButton);
        }

        public MessageBoxViewModel(string header, string message, string primaryButtonText, string secondaryButtonText, MessageBoxContentImage messageImage, Action primaryButtonHandler = null, Action secondaryButtonHandler = null)
            : this(header, message, null, primaryButtonText, secondaryButtonText, null, messageImage, primaryButtonHandler, secondaryButtonHandler)
        {
        }

        public MessageBoxViewModel(string header, string message, string primaryButtonText, string secondaryButtonText, string thirdButtonText, MessageBoxContentImage messageImage, Action primaryButtonHandler = null, Action secondaryButtonHandler = null, Action thirdButtonHandler = null)
            : this(header, message, null, primaryButtonText, secondaryButtonText, thirdButtonText, messageImage, primaryButtonHandler, secondaryButtonHandler, thirdButtonHandler)
        {
        }

        public MessageBoxViewModel(string header, string message, string automationID, string primaryButtonText, string secondaryButtonText, MessageBoxContentImage messageImage, Action primaryButtonHandler = null, Action secondaryButtonHandler = null)
            : this(header, message, automationID, primaryButtonText, secondaryButtonText, null, messageImage, primaryButtonHandler, secondaryButtonHandler)
        {
        }

        public MessageBoxViewModel(string header, string message, string automationID, string primaryButtonText, string secondaryButtonText, string thirdButtonText, MessageBoxContentImage messageImage, Action primaryButtonHandler = null, Action secondaryButtonHandler = null, Action thirdButtonHandler = null)
            : this(null)
        {
            ConfigureContent(message, messageImage, header, primaryButtonText, secondaryButtonText, thirdButtonText);
            ReusableDialogAutomationID = automationID;
            // Null handlers are allowed; the overrides below skip them.
            _primaryButtonHandler = primaryButtonHandler;
            _secondaryButtonHandler = secondaryButtonHandler;
            _thirdButtonHandler = thirdButtonHandler;
        }

        public DelegateCommand SupportLinkCommand { get; }
        public DelegateCommand FileFormatSupportLinkCommand { get; }

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        public MessageBoxContentImage MessageImage
        {
            get => _messageImage;
            set => SetProperty(ref _messageImage, value);
        }

        public bool ShowSupportLink { get; set; }
        public bool ShowFileFormatSupportLink { get; set; }

        /// <summary>
        /// Sets the texts; a null or empty secondary or third text hides that button.
        /// </summary>
        public void ConfigureContent(string message, MessageBoxContentImage messageImage, string header, string primaryButtonText, string secondaryButtonText, string thirdButtonText = null)
        {
            Message = message;
            MessageImage = messageImage;
            HeaderText = header;
            PrimaryButtonText = primaryButtonText;
            SecondaryButtonText = secondaryButtonText;
            ThirdButtonText = thirdButtonText;
            ShowSecondaryActionButton = !string.IsNullOrEmpty(secondaryButtonText);
            ShowThirdActionButton = !string.IsNullOrEmpty(thirdButtonText);
        }

        protected override void PrimaryButtonHandler()
        {
            // If the stored action throws, the base handler is never reached.
            _primaryButtonHandler?.Invoke();
            base.PrimaryButtonHandler();
        }

        protected override void SecondaryButtonHandler()
        {
            // The secondary action runs first, and the base handler runs only if it returns
            // normally.
            _secondaryButtonHandler?.Invoke();
            base.SecondaryButtonHandler();
        }

        protected override void ThirdButtonHandler()
        {
            // The third action follows the same order: its action first, then the base handler.
            _thirdButtonHandler?.Invoke();
            base.ThirdButtonHandler();
        }
    }
}
