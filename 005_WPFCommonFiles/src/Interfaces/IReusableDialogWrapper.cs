/*
 * Declares one service for the modal and non-modal dialogs the WPF layer shows. Callers pick an
 * overload by what they already have: ready-made ReusableDialogContent, header and message text,
 * up to three button captions with optional Action handlers, a HelpTopics entry, an automation ID,
 * or an owner Window. Most overloads return bool, the text-box forms return the entered string,
 * and ShowReusableDialog returns a button type. The aliased HelpTopics and
 * ReusableDialogButtonType names resolve to the namespaces in their using directives, whatever the
 * other imports contain.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using InteropDependencies.ExternalWebAccess;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Extensibility.Dialogs;
using WPFCommonFiles.ViewModel;
using WPFSharedFiles.Dialogs;
using HelpTopics = InteropDependencies.ExternalWebAccess.HelpTopics;
using ReusableDialogButtonType = WPFSharedFiles.Dialogs.ReusableDialogButtonType;

namespace WPFCommonFiles.Interfaces
{
    public interface IReusableDialogWrapper
    {
        /// <summary>
        /// Returns a ReusableDialogButtonType. A plain bool cannot tell three buttons apart, but
        /// this result type can carry a distinct value for each.
        /// </summary>
        ReusableDialogButtonType ShowReusableDialog(ReusableDialogContent content);

        /// <summary>
        /// Non-modal and void, so the caller gets no result back from this call.
        /// </summary>
        void ShowReusableDialogNonModal(ReusableDialogContent content);

        bool ShowModal(string message, MessageBoxContentImage messageImage);

        /// <summary>
        /// Same as the next overload, plus a showInTaskbar flag.
        /// </summary>
        bool ShowModal(ReusableDialogContent content, Window owner, bool showInTaskbar);
        bool ShowModal(ReusableDialogContent content, Window owner);

        bool ShowModal(string header,
                       string message,
                       MessageBoxContentImage messageImage);

        /// <summary>
        /// The Action parameters default to null, so a caller may pass button captions without
        /// handlers. Named arguments let a caller supply one handler and skip another.
        /// </summary>
        bool ShowModal(string header,
                       string message,
                       string primaryButtonText,
                       string secondaryButtonText,
                       MessageBoxContentImage messageImage,
                       Action primaryButtonHandler = null,
                       Action secondaryButtonHandler = null);

        bool ShowModal(string header,
                       string message,
                       string primaryButtonText,
                       string secondaryButtonText,
                       string thirdButtonText,
                       MessageBoxContentImage messageImage,
                       Action primaryButtonHandler = null,
                       Action secondaryButtonHandler = null,
                       Action thirdButtonHandler = null);

        /// <summary>
        /// Positionally this matches the three-button overload above: five strings, then the image.
        /// Naming the automationID or thirdButtonText argument picks between the two.
        /// </summary>
        bool ShowModal(string header,
                       string message,
                       string automationID,
                       string primaryButtonText,
                       string secondaryButtonText,
                       MessageBoxContentImage messageImage,
                       Action primaryButtonHandler = null,
                       Action secondaryButtonHandler = null);

        bool ShowModal(string header,
                       string message,
                       string automationID,
                       string primaryButtonText,
                       string secondaryButtonText,
                       string thirdButtonText,
                       MessageBoxContentImage messageImage,
                       Action primaryButtonHandler = null,
                       Action secondaryButtonHandler = null,
                       Action thirdButtonHandler = null);

        /// <summary>
        /// The HelpTopics forms take no Action handlers. The next overload is the same call with an
        /// owner Window as its last parameter.
        /// </summary>
        bool ShowModal(string header,
                       string message,
                       string primaryButtonText,
                       string secondaryButtonText,
                       MessageBoxContentImage messageImage,
                       HelpTopics helpTopic);

        bool ShowModal(string header,
                       string message,
                       string primaryButtonText,
                       string secondaryButtonText,
                       MessageBoxContentImage messageImage,
                       HelpTopics helpTopic,
                       Window ownerWindow);

        /// <summary>
        /// Three-button variant with a help topic; like the other help-topic forms, it takes no
        /// handlers.
        /// </summary>
        bool ShowModal(string header,
                       string message,
                       string primaryButtonText,
                       string secondaryButtonText,
                       string thirdButtonText,
                       MessageBoxContentImage messageImage,
                       HelpTopics helpTopic);

        /// <summary>
        /// In the owner-first overloads the Window precedes the text, whereas two of the help-topic
        /// forms take ownerWindow last.
        /// </summary>
        bool ShowModal(Window owner, string header, string message, MessageBoxContentImage messageImage);

        /// <param name="validationRules">If null or empty, no validation is performed on the text box.</param>
        string ShowModal(Window owner,
                         string headerText,
                         string labelForTextBox,
                         IEnumerable<ValidationRule> validationRules,
                         int maxLength,
                         string initialTextBoxValue);

        /// <summary>
        /// Same as the text-box form above, plus an automation ID. It returns the entered text as a
        /// string, not a bool.
        /// </summary>
        string ShowModal(Window owner,
                         string headerText,
                         string automationID,
                         string labelForTextBox,
                         IEnumerable<ValidationRule> validationRules,
                         int maxLength,
                         string initialTextBoxValue);

        /// <summary>
        /// No MessageBoxContentImage here: the last string is the body content, and it follows the
        /// two button captions.
        /// </summary>
        bool ShowModal(Window owner,
                       string headerText,
                       string primaryButtonContent,
                       string secondaryButtonContent,
                       string content);

        bool ShowModal(Window owner,
                       string headerText,
                       string automationID,
                       string primaryButtonContent,
                       string secondaryButtonContent,
                       string content);

        bool ShowModal(Window owner,
                       string header,
                       string message,
                       string primaryButtonText,
                       string secondaryButtonText,
                       MessageBoxContentImage messageImage,
                       Action primaryButtonHandler = null,
                       Action secondaryButtonHandler = null);

        bool ShowModal(Window owner,
                       string header,
                       string message,
                       string primaryButtonText,
                       string secondaryButtonText,
                       string thirdButtonText,
                       MessageBoxContentImage messageImage,
                       Action primaryButtonHandler = null,
                       Action secondaryButtonHandler = null,
                       Action thirdButtonHandler = null);

        bool ShowModal(Window owner,
                       string header,
                       string message,
                       string automationID,
                       string primaryButtonText,
                       string secondaryButtonText,
                       string thirdButtonText,
                       MessageBoxContentImage messageImage,
                       Action primaryButtonHandler = null,
                       Action secondaryButtonHandler = null,
                       Action thirdButtonHandler = null);

        bool ShowModal(string header,
                       string message,
                       string primaryButtonText,
                       MessageBoxContentImage messageImage);

        bool ShowModal(string header,
                       string message,
                       string primaryButtonText,
                       MessageBoxContentImage messageImage,
                       HelpTopics helpTopic,
                       Window ownerWindow);

        bool ShowModal(Window ownerWindow,
                       string header,
                       string message,
                       string automationID,
                       string primaryButtonText,
                       MessageBoxContentImage messageImage,
                       HelpTopics helpTopic);

        /// <summary>
        /// rememberSelection is passed by ref, so the caller must assign it before the call and
        /// reads the possibly changed value afterwards. The two ints carry the prior and the
        /// potential new editing rate.
        /// </summary>
        bool ShowProjectFPSDialog(Window owner, ref bool rememberSelection, int priorEditingRate, int potentialNewEditingRate);

        string ShowComboBoxDialogModal(Window owner, ComboBoxReusableDialogViewModel viewModel);

        bool ShowModalConfirmationDialog(ConfirmationDialogViewModel viewModel, Window owner);

        bool ShowModal(MessageBoxContentImage messageImage, MessageBoxWithHelpViewModel viewModel);

        /// <summary>
        /// Takes the same parameters as the view-model overload just before it, with the dialog
        /// shown on the main UI thread.
        /// </summary>
        bool ShowModalOnMainUIThread(MessageBoxContentImage messageBoxImage, MessageBoxWithHelpViewModel viewModel);
        
        /// <summary>
        /// Returns a Task with no result, so the caller can await completion but gets no bool,
        /// unlike the synchronous form above.
        /// </summary>
        System.Threading.Tasks.Task ShowModalOnMainUIThreadAsync(MessageBoxContentImage messageBoxImage, MessageBoxWithHelpViewModel viewModel);

        /// <summary>
        /// Shows a URL in a web view dialog with an owner and a taskbar flag, and returns a bool.
        /// </summary>
        bool ShowWebViewModal(string url, Window owner, bool showInTaskbar);
    }
}
