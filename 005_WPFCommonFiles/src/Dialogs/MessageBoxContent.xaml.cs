/*
 * Message-box dialog body with one constructor per shape of dialog: message only, with header,
 * one, two or three buttons, optional button handlers, an automation ID, or support links. Each
 * public constructor loads the XAML and builds a MessageBoxViewModel from its arguments. The
 * protected constructor does neither, leaving both to derived classes.
 */
using InteropDependencies.ExternalWebAccess;
using System;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.ViewModel;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Dialogs
{
    /// <summary>
    /// Interaction logic for MessageBoxContent.xaml
    /// </summary>
    public partial class MessageBoxContent : ReusableDialogContent
    {
        /// <summary>
        /// Skips InitializeComponent and sets no ViewModel; MessageBoxContentWithHelp chains here
        /// and does both itself.
        /// </summary>
        protected MessageBoxContent()
        {
            //nothing here
        }

        /// <summary>
        /// Only overload taking a URL launcher, passed to the view model along with the two link
        /// flags.
        /// </summary>
        public MessageBoxContent(IUrlLauncherGate urlGate, string message, MessageBoxContentImage messageImage, bool showSupportLink, bool showFileFormatSupportLink)
        {
            InitializeComponent();
            ViewModel = new MessageBoxViewModel(urlGate, message, messageImage, showSupportLink, showFileFormatSupportLink);
        }

        /// <summary>
        /// Lightest overload: only the message and image reach the view model.
        /// </summary>
        public MessageBoxContent(string message, MessageBoxContentImage messageImage)
        {
            InitializeComponent();
            ViewModel = new MessageBoxViewModel(message, messageImage);
        }

        public MessageBoxContent(string header, string message, MessageBoxContentImage messageImage)
        {
            InitializeComponent();
            ViewModel = new MessageBoxViewModel(header, message, messageImage);
        }

       // For single button close dialog
        public MessageBoxContent(string header, string message, string primaryButtonText, MessageBoxContentImage messageImage, Action primaryButtonHandler = null)
        {
            InitializeComponent();
            ViewModel = new MessageBoxViewModel(header, message, primaryButtonText, MessageBoxViewModel.NoSecondaryButton, messageImage, primaryButtonHandler)
            {
                ShowWindowCloseButton = true,
                ShowSecondaryActionButton = false
            };
        }

        public MessageBoxContent(string header, string message, string primaryButtonText, string secondaryButtonText, MessageBoxContentImage messageImage, Action primaryButtonHandler = null, Action secondaryButtonHandler = null)
        {
            InitializeComponent();
            // Two-button form; each handler defaults to null when not given.
            ViewModel = new MessageBoxViewModel(header, message, primaryButtonText, secondaryButtonText, messageImage, primaryButtonHandler, secondaryButtonHandler);
        }

        public MessageBoxContent(string header, string message, string primaryButtonText, string secondaryButtonText, string thirdButtonText, MessageBoxContentImage messageImage, Action primaryButtonHandler = null, Action secondaryButtonHandler = null, Action thirdButtonHandler = null)
        {
            InitializeComponent();
            // Three-button form, adding a third text and handler.
            ViewModel = new MessageBoxViewModel(header, message, primaryButtonText, secondaryButtonText, thirdButtonText, messageImage, primaryButtonHandler, secondaryButtonHandler, thirdButtonHandler);
        }

        public MessageBoxContent(string header, string message, string automationID, string primaryButtonText, string secondaryButtonText, MessageBoxContentImage messageImage, Action primaryButtonHandler = null, Action secondaryButtonHandler = null)
        {
            InitializeComponent();
            // Same as the two-button form but also passes an automation ID, placed after the
            // message.
            ViewModel = new MessageBoxViewModel(header, message, automationID, primaryButtonText, secondaryButtonText, messageImage, primaryButtonHandler, secondaryButtonHandler);
        }

        public MessageBoxContent(string header, string message, string automationID, string primaryButtonText, string secondaryButtonText, string thirdButtonText, MessageBoxContentImage messageImage, Action primaryButtonHandler = null, Action secondaryButtonHandler = null, Action thirdButtonHandler = null)
        {
            InitializeComponent();
            // Three-button form with an automation ID.
            ViewModel = new MessageBoxViewModel(header, message, automationID, primaryButtonText, secondaryButtonText, thirdButtonText, messageImage, primaryButtonHandler, secondaryButtonHandler, thirdButtonHandler);
        }


    }
}
