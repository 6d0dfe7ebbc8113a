/*
 * Each ShowModal overload becomes one dialog content, which the private Show helper shows modally;
 * Show sets an automation id when one is given and returns the dialog's bool answer. Overloads
 * without an owner use the application's main window. The help overloads build their content in
 * ShowWithHelp, which picks the two-button or three-button form. Text, combo and edit-rate dialogs
 * read their answer back from the content's view model after the dialog closes, and the dispatcher
 * overloads move a help message box onto the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using InteropDependencies.ExternalWebAccess;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Extensibility.Dialogs;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFSharedFiles.Dialogs;
using HelpTopics = InteropDependencies.ExternalWebAccess.HelpTopics;
using ReusableDialog = WPFSharedFiles.Dialogs.ReusableDialog;
using ReusableDialogButtonType = WPFSharedFiles.Dialogs.ReusableDialogButtonType;

namespace WPFCommonFiles.CustomControls
{
    /// <summary>
    /// Shows 005's dialog contents in 013's shared ReusableDialog. Callers construct it without
    /// arguments; the help-topic overloads open their link through the url gate given here, if any.
    /// </summary>
    public class ReusableDialogWrapper : IReusableDialogWrapper
    {
        /// <summary>
        /// This is null when the wrapper is built without arguments; ShowWithHelp only hands it to
        /// MessageBoxContentWithHelp.
        /// </summary>
        private readonly IUrlLauncherGate _urlLauncherGate;

        public ReusableDialogWrapper(IUrlLauncherGate urlLauncherGate = null)
        {
            _urlLauncherGate = urlLauncherGate;
        }

        /// <summary>
        /// This is null when there is no current Application, and the owner-less overloads pass
        /// whatever it gives as the owner.
        /// </summary>
        private static Window MainWindow => Application.Current?.MainWindow;

        /// <summary>
        /// Every path through this helper ends in ReusableDialog.ShowModal; a null automationID
        /// leaves the id that the content already carries.
        /// </summary>
        private static bool Show(ReusableDialogContent content, Window owner, string automationID = null)
        {
            if (automationID != null)
            {
                content.ViewModel.ReusableDialogAutomationID = automationID;
            }
            return ReusableDialog.ShowModal(content, owner);
        }

        private bool ShowWithHelp(Window owner, string header, string message, string primaryButtonText, string secondaryButtonText, string thirdButtonText, MessageBoxContentImage messageImage, HelpTopics helpTopic, string automationID = null)
        {
            var content = new MessageBoxContentWithHelp(_urlLauncherGate, helpTopic);
            // A null third text picks the two-button ConfigureMessageContent; any non-null text,
            // even an empty one, picks the three-button form.
            if (thirdButtonText == null)
            {
                content.ConfigureMessageContent(header, message, primaryButtonText, secondaryButtonText, messageImage);
            }
            else
            {
                content.ConfigureMessageContent(header, message, primaryButtonText, secondaryButtonText, thirdButtonText, messageImage);
            }
            // This runs after configuring, so it overrides whatever the configure call set. The
            // single-button help overloads pass null here and null above, which leaves only the
            // primary button.
            if (secondaryButtonText == null)
            {
                content.ViewModel.ShowSecondaryActionButton = false;
            }
            return Show(content, owner, automationID);
        }

        /// <summary>
        /// This call and the non-modal one go straight to ReusableDialog without Show, so no owner
        /// or automation id is set here.
        /// </summary>
        public ReusableDialogButtonType ShowReusableDialog(ReusableDialogContent content) => ReusableDialog.ShowReusableDialog(content);

        public void ShowReusableDialogNonModal(ReusableDialogContent content) => ReusableDialog.ShowReusableDialogNonModal(content);

        /// <summary>
        /// Owner-less overloads like this one parent the dialog to MainWindow.
        /// </summary>
        public bool ShowModal(string message, MessageBoxContentImage messageImage) =>
            Show(new MessageBoxContent(message, messageImage), MainWindow);

        /// <summary>
        /// Skips Show so it can forward showInTaskbar; no automation id is applied.
        /// </summary>
        public bool ShowModal(ReusableDialogContent content, Window owner, bool showInTaskbar) =>
            ReusableDialog.ShowModal(content, owner, showInTaskbar);

        public bool ShowModal(ReusableDialogContent content, Window owner) => Show(content, owner);

        public bool ShowModal(string header, string message, MessageBoxContentImage messageImage) =>
            Show(new MessageBoxContent(header, message, messageImage), MainWindow);

        /// <summary>
        /// Forwards to the Window-first overload with MainWindow as the owner and keeps the
        /// handlers; the three-button and automation-id variants below do the same.
        /// </summary>
        public bool ShowModal(string header, string message, string primaryButtonText, string secondaryButtonText, MessageBoxContentImage messageImage, Action primaryButtonHandler = null, Action secondaryButtonHandler = null) =>
            ShowModal(MainWindow, header, message, primaryButtonText, secondaryButtonText, messageImage, primaryButtonHandler, secondaryButtonHandler);

        public bool ShowModal(string header, string message, string primaryButtonText, string secondaryButtonText, string thirdButtonText, MessageBoxContentImage messageImage, Action primaryButtonHandler = null, Action secondaryButtonHandler = null, Action thirdButtonHandler = null) =>
            ShowModal(MainWindow, header, message, primaryButtonText, secondaryButtonText, thirdButtonText, messageImage, primaryButtonHandler, secondaryButtonHandler, thirdButtonHandler);

        /// <summary>
        /// Builds the content itself instead of forwarding, because the automation id goes into the
        /// MessageBoxContent constructor rather than through Show.
        /// </summary>
        public bool ShowModal(string header, string message, string automationID, string primaryButtonText, string secondaryButtonText, MessageBoxContentImage messageImage, Action primaryButtonHandler = null, Action secondaryButtonHandler = null) =>
            Show(new MessageBoxContent(header, message, automationID, primaryButtonText, secondaryButtonText, messageImage, primaryButtonHandler, secondaryButtonHandler), MainWindow);

        public bool ShowModal(string header, string message, string automationID, string primaryButtonText, string secondaryButtonText, string thirdButtonText, MessageBoxContentImage messageImage, Action primaryButtonHandler = null, Action secondaryButtonHandler = null, Action thirdButtonHandler = null) =>
            ShowModal(MainWindow, header, message, automationID, primaryButtonText, secondaryButtonText, thirdButtonText, messageImage, primaryButtonHandler, secondaryButtonHandler, thirdButtonHandler);

        /// <summary>
        /// The help overloads pass null for the third button, so ShowWithHelp uses the two-button
        /// form; this overload and the next differ only in the owner.
        /// </summary>
        public bool ShowModal(string header, string message, string primaryButtonText, string secondaryButtonText, MessageBoxContentImage messageImage, HelpTopics helpTopic) =>
            ShowWithHelp(MainWindow, header, message, primaryButtonText, secondaryButtonText, null, messageImage, helpTopic);

        public bool ShowModal(string header, string message, string primaryButtonText, string secondaryButtonText, MessageBoxContentImage messageImage, HelpTopics helpTopic, Window ownerWindow) =>
            ShowWithHelp(ownerWindow, header, message, primaryButtonText, secondaryButtonText, null, messageImage, helpTopic);

        /// <summary>
        /// The only help overload with a third button.
        /// </summary>
        public bool ShowModal(string header, string message, string primaryButtonText, string secondaryButtonText, string thirdButtonText, MessageBoxContentImage messageImage, HelpTopics helpTopic) =>
            ShowWithHelp(MainWindow, header, message, primaryButtonText, secondaryButtonText, thirdButtonText, messageImage, helpTopic);

        public bool ShowModal(Window owner, string header, string message, MessageBoxContentImage messageImage) =>
            Show(new MessageBoxContent(header, message, messageImage), owner);

        /// <summary>
        /// Passes a null automation id, so Show leaves the text box dialog's own id in place.
        /// </summary>
        public string ShowModal(Window owner, string headerText, string labelForTextBox, IEnumerable<ValidationRule> validationRules, int maxLength, string initialTextBoxValue) =>
            ShowModal(owner, headerText, null, labelForTextBox, validationRules, maxLength, initialTextBoxValue);

        public string ShowModal(Window owner, string headerText, string automationID, string labelForTextBox, IEnumerable<ValidationRule> validationRules, int maxLength, string initialTextBoxValue)
        {
            // The text is read from the view model after the modal call returns, so it is the
            // value at the moment the dialog closed.
            var content = new TextBoxDialog(headerText, labelForTextBox, validationRules, maxLength, initialTextBoxValue);
            // A cancelled dialog hands back no text.
            return Show(content, owner, automationID) ? ((TextBoxDialogViewModel)content.ViewModel).TextBoxValue : null;
        }

        /// <summary>
        /// Forwards a null automation id in the same way as the text box overload above.
        /// </summary>
        public bool ShowModal(Window owner, string headerText, string primaryButtonContent, string secondaryButtonContent, string content) =>
            ShowModal(owner, headerText, null, primaryButtonContent, secondaryButtonContent, content);

        /// <summary>
        /// The named automationID argument sits in its own position, so the later arguments stay
        /// positional; the dialog shows no image.
        /// </summary>
        public bool ShowModal(Window owner, string headerText, string automationID, string primaryButtonContent, string secondaryButtonContent, string content) =>
            Show(new MessageBoxContent(headerText, content, automationID: automationID, primaryButtonContent, secondaryButtonContent, MessageBoxContentImage.None), owner);

        /// <summary>
        /// The handlers go into the content, and the bool is what Show returns once the dialog
        /// closes.
        /// </summary>
        public bool ShowModal(Window owner, string header, string message, string primaryButtonText, string secondaryButtonText, MessageBoxContentImage messageImage, Action primaryButtonHandler = null, Action secondaryButtonHandler = null) =>
            Show(new MessageBoxContent(header, message, primaryButtonText, secondaryButtonText, messageImage, primaryButtonHandler, secondaryButtonHandler), owner);

        public bool ShowModal(Window owner, string header, string message, string primaryButtonText, string secondaryButtonText, string thirdButtonText, MessageBoxContentImage messageImage, Action primaryButtonHandler = null, Action secondaryButtonHandler = null, Action thirdButtonHandler = null) =>
            Show(new MessageBoxContent(header, message, primaryButtonText, secondaryButtonText, thirdButtonText, messageImage, primaryButtonHandler, secondaryButtonHandler, thirdButtonHandler), owner);

        public bool ShowModal(Window owner, string header, string message, string automationID, string primaryButtonText, string secondaryButtonText, string thirdButtonText, MessageBoxContentImage messageImage, Action primaryButtonHandler = null, Action secondaryButtonHandler = null, Action thirdButtonHandler = null) =>
            Show(new MessageBoxContent(header, message, automationID, primaryButtonText, secondaryButtonText, thirdButtonText, messageImage, primaryButtonHandler, secondaryButtonHandler, thirdButtonHandler), owner);

        /// <summary>
        /// One-button message box with MainWindow as the owner.
        /// </summary>
        public bool ShowModal(string header, string message, string primaryButtonText, MessageBoxContentImage messageImage) =>
            Show(new MessageBoxContent(header, message, primaryButtonText, messageImage), MainWindow);

        /// <summary>
        /// Passes null for both the secondary and the third text, so ShowWithHelp hides the
        /// secondary button and only the primary button remains.
        /// </summary>
        public bool ShowModal(string header, string message, string primaryButtonText, MessageBoxContentImage messageImage, HelpTopics helpTopic, Window ownerWindow) =>
            ShowWithHelp(ownerWindow, header, message, primaryButtonText, null, null, messageImage, helpTopic);

        /// <summary>
        /// The one help overload that carries an automation id through to Show.
        /// </summary>
        public bool ShowModal(Window ownerWindow, string header, string message, string automationID, string primaryButtonText, MessageBoxContentImage messageImage, HelpTopics helpTopic) =>
            ShowWithHelp(ownerWindow, header, message, primaryButtonText, null, null, messageImage, helpTopic, automationID);

        /// <summary>
        /// rememberSelection is copied into the view model before the dialog shows and copied back
        /// afterwards, so the caller sees the value the user left.
        /// </summary>
        public bool ShowProjectFPSDialog(Window owner, ref bool rememberSelection, int priorEditingRate, int potentialNewEditingRate)
        {
            var content = new WPFCommonFiles.ProjectEditRate.IncreaseEditingRateContent(priorEditingRate, potentialNewEditingRate);
            var viewModel = (WPFCommonFiles.ProjectEditRate.IncreaseEditingRateViewModel)content.ViewModel;
            viewModel.RememberSelection = rememberSelection;
            Show(content, owner);
            rememberSelection = viewModel.RememberSelection;
            // Continue is the only button: the answer is the rate the user chose.
            return viewModel.IncreaseRateChoice == WPFCommonFiles.ProjectEditRate.IncreaseEditingRateChoice.IncreaseEditingRate;
        }

        /// <summary>
        /// Returns the view model's selected value only when the dialog answers true, otherwise
        /// null; the caller's view model is used as given.
        /// </summary>
        public string ShowComboBoxDialogModal(Window owner, ComboBoxReusableDialogViewModel viewModel) =>
            Show(new ComboBoxReusableDialogContent { ViewModel = viewModel }, owner) ? viewModel.ComboBoxSelectedValue : null;

        public bool ShowModalConfirmationDialog(ConfirmationDialogViewModel viewModel, Window owner) =>
            Show(new ConfirmationDialog(viewModel), owner);

        /// <summary>
        /// Shows on the main window, with the content built from the given view model.
        /// </summary>
        public bool ShowModal(MessageBoxContentImage messageImage, MessageBoxWithHelpViewModel viewModel) =>
            Show(new MessageBoxContentWithHelp(viewModel), MainWindow);

        /// <summary>
        /// Dispatcher.Invoke blocks the calling thread until the dialog closes and then hands back
        /// its bool; when called on the UI thread, it runs the dialog directly.
        /// </summary>
        public bool ShowModalOnMainUIThread(MessageBoxContentImage messageBoxImage, MessageBoxWithHelpViewModel viewModel) =>
            Application.Current.Dispatcher.Invoke(() => ShowModal(messageBoxImage, viewModel));

        /// <summary>
        /// InvokeAsync queues the dialog on the UI thread and returns at once. The Task finishes
        /// when the dialog closes, and the returned Task type does not expose its bool answer.
        /// </summary>
        public Task ShowModalOnMainUIThreadAsync(MessageBoxContentImage messageBoxImage, MessageBoxWithHelpViewModel viewModel) =>
            Application.Current.Dispatcher.InvokeAsync(() => ShowModal(messageBoxImage, viewModel)).Task;

        /// <summary>
        /// Shows a web page dialog; like the taskbar overload, it bypasses Show, so no automation
        /// id is set.
        /// </summary>
        public bool ShowWebViewModal(string url, Window owner, bool showInTaskbar) =>
            ReusableDialog.ShowModal(new AssetService.WebContent(url), owner, showInTaskbar);
    }
}
