/*
 * Shows the integration's two modal dialogs over the application's main window. The first is an
 * error dialog, raised by the media bin gate's event when the media to update is locked or hidden.
 * The second is an information dialog with a "don't show again" checkbox. When the user ticks that
 * box, the native config flag that gates the second dialog is cleared, so callers that check the
 * flag stop showing it. The constructor subscribes to the gate's event, and no code here ever
 * unsubscribes.
 */
using System;
using System.Windows;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Interfaces;
using InteropDependencies.MediaBin;
using StringTable = WPFElementsRes.Properties.Resources;
using InteropDependencies;
using InteropDependencies.Registry;
using NativeConfigType = InteropDependencies.Registry.NativeConfigType;

namespace WPFCommonFiles.Snagit
{
    public class SnagitDialogDisplayer : ISnagitDialogDisplayer
    {
        private readonly IReusableDialogWrapper _reusableDialogWrapper;

        private readonly IEditorInterop _editorInterop;

        private readonly IMediaBinGate _mediaBinGate;

        public SnagitDialogDisplayer(IReusableDialogWrapper reusableDialogWrapper, 
            IEditorInterop editorInterop, 
            IMediaBinGate mediaBinGate)
        {
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _mediaBinGate = mediaBinGate ?? throw new ArgumentNullException(nameof(mediaBinGate));

            // This subscription is the only way the error dialog gets shown, so the handler runs
            // for the life of the gate while this object is still attached.
            _mediaBinGate.UpdateMediaLockedOrHidden += ShowUpdateMediaFailedDialog;
        }

        private void ShowUpdateMediaFailedDialog(object sender, EventArgs e)
        {
            // The title template gets a fixed product name. The message is a fixed resource string
            // with no placeholders filled.
            var title = string.Format(StringTable.IDS_Edit_Image_In_Snagit, "Camtasia Snagit");
            var message = StringTable.IDS_UpdateMedia_LockedOrHiddenError_DialogContent;
           
            var dialogMessage = new MessageBoxContent(title, message, StringTable.IDS_OK, MessageBoxContentImage.Error, null);
            // ShowModal blocks until the user closes the dialog. It passes the current main window
            // as the owner, so Application.Current must exist when the event fires.
            _reusableDialogWrapper.ShowModal(dialogMessage, Application.Current.MainWindow, false);
        }

        public void ShowEditInSnagitDialog()
        {
            var title = string.Format(StringTable.IDS_Edit_Image_In_Snagit, "Camtasia Snagit");
            // The content template gets a product name, an editor name and the minimum version
            // that is required.
            var message = string.Format(StringTable.IDS_Edit_In_Snagit_Dialog_Content, "Camtasia Snagit", "Snagit Editor", SnagitSessionDefines.RequiredSnagitVersion);

            var dialogMessage = new MessageBoxContent(title, message, StringTable.IDS_OK, MessageBoxContentImage.Information, null);
            // The checkbox and its label are set on the view model before ShowModal, so that they
            // appear in the dialog.
            dialogMessage.ViewModel.ShowCheckbox = true;
            dialogMessage.ViewModel.CheckboxText = StringTable.IDS_DontShowAgain;
            _reusableDialogWrapper.ShowModal(dialogMessage, Application.Current.MainWindow, false);

            // This check is valid only after ShowModal returns, when the user's choice is final.
            // Writing false turns off the config flag that callers check before showing this
            // dialog.
            if(dialogMessage.ViewModel.CheckBoxChecked)
            {
                _editorInterop.SetNativeConfigBoolValue(NativeConfigType.SHOW_EDIT_IN_SNAGIT_DIALOG, false);
            }
        }
    }
}
