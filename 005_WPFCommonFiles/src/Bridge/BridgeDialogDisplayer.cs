/*
 * Shows the bridge's confirmation, error and frame-rate dialogs through the reusable dialog
 * wrapper, and turns each button result into a bridge option enum or a bool. The owner window
 * comes from BridgeWindowCreatedEvent, which the constructor subscribes to. The confirmation and
 * frame-rate dialogs pass that owner, while the ShowModal message boxes are called without one.
 * Dialog text is formatted from resource strings together with the file path and fixed
 * product-name strings.
 */
using System.Windows;
using Prism.Events;
using WPFCommonFiles.Extensibility.Dialogs;
using WPFCommonFiles.Interfaces;
using WPFSharedFiles.Wrappers;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Bridge
{
    public class BridgeDialogDisplayer : IBridgeDialogDisplayer
    {
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Null until BridgeWindowCreatedEvent publishes a Window. It also stays null if the
        /// published IWindow is not a Window, and dialogs then open without an owner.
        /// </summary>
        private Window? _owner;

        public BridgeDialogDisplayer(IReusableDialogWrapper reusableDialogWrapper,
                              IEventAggregator eventAggregator)
        {
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _eventAggregator.GetEvent<BridgeWindowCreatedEvent>().Subscribe(SetOwner);
        }

        private void SetOwner(IWindow? owner)
        {
            _owner = owner as Window;
        }

        /// <summary>
        /// Offers three buttons: Save, Delete and Cancel. The wrapper's return value is ignored and
        /// ButtonClicked decides the result. The primary button gives StartOverAndSave and the
        /// secondary gives StartOverAndDelete. The third button, or any other recorded outcome,
        /// gives Cancel.
        /// </summary>
        public BridgeStartOverOption DisplayStartOverDialog()
        {
            var viewModel = new ConfirmationDialogViewModel(Resources.IDS_Bridge_Start_Over_Confirmation,
                                                      Resources.IDS_Save,
                                                      Resources.IDS_Delete,
                                                      "Camtasia Rev")
            {
                ShowThirdActionButton = true,
                ThirdButtonText = Resources.IDS_Cancel,
            };
            _reusableDialogWrapper.ShowModalConfirmationDialog(viewModel, _owner);

            return viewModel.ButtonClicked switch
            {
                ReusableDialogButtonType.PrimaryButton => BridgeStartOverOption.StartOverAndSave,
                ReusableDialogButtonType.SecondaryButton => BridgeStartOverOption.StartOverAndDelete,
                _ => BridgeStartOverOption.Cancel,
            };
        }

        public BridgeTerminateOption DisplayTerminateDialog()
        {
            var viewModel = new ConfirmationDialogViewModel(string.Format(Resources.IDS_Bridge_Terminate_Confirmation, "Camtasia Rev"),
                                                      Resources.IDS_Save,
                                                      Resources.IDS_Discard,
                                                      "Camtasia Rev");
            // Only a true result maps to Save. Any false result is treated as Discard, however the
            // dialog was ended.
            if (_reusableDialogWrapper.ShowModalConfirmationDialog(viewModel, _owner))
            {
                return BridgeTerminateOption.Save;
            }
            return BridgeTerminateOption.Discard;
        }

        public bool DisplayFailedLoadingRecordingDialog(string mediaFilePath)
        {
            var message = string.Format(Resources.IDS_Bridge_Error_Corrupt_Recording, mediaFilePath, "Camtasia Rev");
            // Shows an error with an OK button and an empty second button text. The wrapper's bool
            // is passed straight back to the caller.
            return _reusableDialogWrapper.ShowModal("Camtasia Rev",
                                                    message,
                                                    Resources.IDS_OK,
                                                    string.Empty,
                                                    DataTypes.MessageBoxContentImage.Error);
        }

        public BridgeFailedCreatingProjectOption DisplayFailedCreatingProjectDialog(string mediaFilePath)
        {
            var message = string.Format(Resources.IDS_Bridge_Error_Failure_Creating_Project, mediaFilePath, "Camtasia Rev", "Camtasia Editor");
            var second = string.Format(Resources.IDS_Bridge_Edit_in_Camtasia, "Editor");
            // The first button offers editing in the editor. True maps to EditInCamtasia, and
            // false, which includes pressing the Delete button, maps to Delete.
            if (!_reusableDialogWrapper.ShowModal("Camtasia Rev",
                                                  message,
                                                  second,
                                                  Resources.IDS_Delete,
                                                  DataTypes.MessageBoxContentImage.Error))
            {
                return BridgeFailedCreatingProjectOption.Delete;
            }
            return BridgeFailedCreatingProjectOption.EditInCamtasia;
        }

        public void DisplayUnsupportedFileTypeDialog(string filePath)
        {
            var message = string.Format(Resources.IDS_Bridge_Error_Unsupported_Type, filePath, "Camtasia Rev");
            // Shows a warning with a single OK button. The result is not used, so this call only
            // informs the user.
            _reusableDialogWrapper.ShowModal("Camtasia Rev",
                                             message,
                                             Resources.IDS_OK,
                                             DataTypes.MessageBoxContentImage.Warning);
        }

        public bool ShowProjectFPSDialog(ref bool rememberSelection, int priorEditingRate, int potentialNewEditingRate)
        {
            // rememberSelection is passed by reference, so whatever value the wrapper assigns to
            // it is written back to the caller's variable.
            return _reusableDialogWrapper.ShowProjectFPSDialog(_owner, ref rememberSelection, priorEditingRate, potentialNewEditingRate);
        }
    }
}
