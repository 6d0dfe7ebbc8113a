/*
 * Turns error codes reported by the native recording, webcam and TREC layers into localized text
 * and shows that text as an error dialog through the injected displayer, which is the only state.
 * HandleSDKError chooses one of three lookup tables by the reporting SDK. HandleWebcamError
 * handles the simpler webcam error enum, and HandleWebcamSDKErrorInPreview gives webcam errors
 * during preview their own wording. Each lookup falls back to a generic unknown-error text for
 * codes it does not list, and every dialog uses the error icon.
 */
using CamtasiaRecorder.Dialogs;
using RecorderInterop = CamtasiaRecorder.NativeMethods.RecorderInterop;
using CamtasiaRecorder.Properties;
using System;
using System.Windows;

namespace CamtasiaRecorder.ErrorHandler
{
    public class SDKErrorHandler
    {
        /// <summary>
        /// Receives every message this class produces; it is non-null after construction.
        /// </summary>
        private readonly IRecorderDialogDisplayer _recorderDialogDisplayer;

        public SDKErrorHandler(IRecorderDialogDisplayer recorderDialogDisplayer)
        {
            // Rejecting null here lets the handlers call the displayer without checks.
            this._recorderDialogDisplayer
                = recorderDialogDisplayer 
                ?? throw new ArgumentNullException(nameof(recorderDialogDisplayer));
        }

        /// <summary>
        /// Only two values produce a dialog. weNone returns quietly, and any other unlisted value
        /// also shows nothing because no branch matches it.
        /// </summary>
        public void HandleWebcamError(RecorderInterop.WebcamError error)
        {
            if (error == RecorderInterop.WebcamError.weNone)
            {
                return;
            }

            if (error == RecorderInterop.WebcamError.weCanNotAccessWebcam)
            {
                // The recorder's name is format argument 0 of the access-error template.
                this._recorderDialogDisplayer.ShowMessage(
                    string.Format(Resources.IDS_Error_CannotAccessCamera, RecorderDefines.RecorderName),
                    MessageBoxImage.Error);

                return;
            }

            if (error == RecorderInterop.WebcamError.weCanNotGetDimension)
            {
                // The specific reason is nested as argument 0 of the general camera-error
                // template.
                this._recorderDialogDisplayer.ShowMessage(
                    string.Format(Resources.IDS_Error_GeneralCameraError, Resources.IDS_WebcamError_CanNotGetDimension),
                    MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Builds a reason from the SDK-specific table and wraps it in one shared template, so all
        /// three SDKs produce dialogs of the same shape.
        /// </summary>
        public void HandleSDKError(RecorderInterop.SDKErrorEventArgs e)
        {
            // Stays empty when e.SDK matches none of the three cases below; the dialog is still
            // shown, with an empty reason.
            var sdkErrorMsg = string.Empty;

            // Each branch casts the same raw ErrorCode to a different enum, so one number means
            // different things depending on e.SDK. An enum cast in C# never fails, so numbers no
            // table lists reach that table's default and give the unknown-error text.
            switch (e.SDK)
            {
                case RecorderInterop.SDKType.RecorderSDK:
                    sdkErrorMsg = this.ErrorMessageFromRecorderSDK((RecorderSDKErrorCode)e.ErrorCode);
                    break;

                case RecorderInterop.SDKType.WebcamSDK:
                    sdkErrorMsg = this.ErrorMessageFromWebcamSDK((WebcamSDKErrorCode)e.ErrorCode);
                    break;

                case RecorderInterop.SDKType.TrecSDK:
                    sdkErrorMsg = this.ErrorMessageFromTrecSDK((TrecSDKErrorCode)e.ErrorCode);
                    break;
            }

            // The reason is argument 0 and the recorder name is argument 1. For example, a
            // WebcamSDK report of wseDeviceRemoved puts the device-removed text at argument 0.
            var displayErrorMessage = string.Format(
                Resources.IDS_SDK_ErrorMessage, sdkErrorMsg, RecorderDefines.RecorderName);
            this._recorderDialogDisplayer.ShowMessage(displayErrorMessage, MessageBoxImage.Error);
        }

        /// <summary>
        /// Six TREC codes have their own text. A code added to the enum needs a case and a resource
        /// string here, or it shows as unknown.
        /// </summary>
        private string ErrorMessageFromTrecSDK(TrecSDKErrorCode errorCode)
        {
            switch (errorCode)
            {
                case TrecSDKErrorCode.tseCreateTRECWriterFailed:
                    return Resources.IDS_Error_TrecSDK_CreateTRECWriterFailed;
                case TrecSDKErrorCode.tseCreateTSC2TrackFailed:
                    return Resources.IDS_Error_TrecSDK_CreateTSC2TrackFailed;
                case TrecSDKErrorCode.tseCreateH264TrackFailed:
                    return Resources.IDS_Error_TrecSDK_CreateH264TrackFailed;
                case TrecSDKErrorCode.tseCreateAACTrackFailed:
                    return Resources.IDS_Error_TrecSDK_CreateAACTrackFailed;
                case TrecSDKErrorCode.tseDiskSpaceLow:
                    return Resources.IDS_Error_TrecSDK_DiskSpaceLow;
                case TrecSDKErrorCode.tseZeroDurationFrames:
                    return Resources.IDS_Error_TrecSDK_ZeroDurationFrames;
                // Codes not listed above, including enum members added later, end here.
                default:
                    return Resources.IDS_Error_Unknown;
            }
        }

        /// <summary>
        /// Eleven webcam codes are mapped. HandleSDKError and the preview handler both use this
        /// table, so a change here alters both dialogs.
        /// </summary>
        private string ErrorMessageFromWebcamSDK(WebcamSDKErrorCode errorCode)
        {
            switch (errorCode)
            {
                case WebcamSDKErrorCode.wseCreateGroupFailed:
                    return Resources.IDS_Error_WebcamSDK_CreateGroupFailed;
                case WebcamSDKErrorCode.wseAddVideoSamplerFailed:
                    return Resources.IDS_Error_WebcamSDK_AddVideoSamplerFailed;
                case WebcamSDKErrorCode.wseAddAudioSamplerFailed:
                    return Resources.IDS_Error_WebcamSDK_AddAudioSamplerFailed;
                case WebcamSDKErrorCode.wseStartGroupFailed:
                    return Resources.IDS_Error_WebcamSDK_StartGroupFailed;
                case WebcamSDKErrorCode.wseStopGroupFalied:
                    return Resources.IDS_Error_WebcamSDK_StopGroupFalied;
                case WebcamSDKErrorCode.wsePauseGroupFailed:
                    return Resources.IDS_Error_WebcamSDK_PauseGroupFailed;
                case WebcamSDKErrorCode.wseResumeGroupFailed:
                    return Resources.IDS_Error_WebcamSDK_ResumeGroupFailed;
                case WebcamSDKErrorCode.wseDestroyGroupFailed:
                    return Resources.IDS_Error_WebcamSDK_DestroyGroupFailed;
                case WebcamSDKErrorCode.wseDeviceNotAvailable:
                    return Resources.IDS_Error_WebcamSDK_DeviceNotAvailable;
                case WebcamSDKErrorCode.wseDeviceRemoved:
                    return Resources.IDS_Error_WebcamSDK_DeviceRemoved;
                case WebcamSDKErrorCode.wseWebcamSDKError:
                    return Resources.IDS_Error_WebcamSDK_WebcamSDKError;
                default:
                    return Resources.IDS_Error_Unknown;
            }
        }

        /// <summary>
        /// Forty-six recorder codes map one to one onto resource strings. A few resource names
        /// differ from their code names, as the window-capture and MF audio entries below show.
        /// </summary>
        private string ErrorMessageFromRecorderSDK(RecorderSDKErrorCode errorCode)
        {
            switch (errorCode)
            {
                // The returned text is never shown alone; HandleSDKError always wraps it in the
                // SDK template with the recorder name.
                case RecorderSDKErrorCode.cerrInvalidState:
                    return Resources.IDS_Error_RecorderSDK_InvalidState;
                case RecorderSDKErrorCode.cerrInvalidParam:
                    return Resources.IDS_Error_RecorderSDK_InvalidParam;
                case RecorderSDKErrorCode.cerrInvalidTempFolder:
                    return Resources.IDS_Error_RecorderSDK_InvalidTempFolder;
                case RecorderSDKErrorCode.cerrInvalidOutputFile:
                    return Resources.IDS_Error_RecorderSDK_InvalidOutputFile;
                case RecorderSDKErrorCode.cerrInvalidInput:
                    return Resources.IDS_Error_RecorderSDK_InvalidInput;
                case RecorderSDKErrorCode.cerrNoVideoCallback:
                    return Resources.IDS_Error_RecorderSDK_NoVideoCallback;
                case RecorderSDKErrorCode.cerrNoWaveInDevice:
                    return Resources.IDS_Error_RecorderSDK_NoWaveInDevice;
                case RecorderSDKErrorCode.cerrResourceAllocationFailed:
                    return Resources.IDS_Error_RecorderSDK_ResourceAllocationFailed;
                case RecorderSDKErrorCode.cerrRenderingFailed:
                    return Resources.IDS_Error_RecorderSDK_RenderingFailed;
                case RecorderSDKErrorCode.cerrVideoFileOpenFailed:
                    return Resources.IDS_Error_RecorderSDK_VideoFileOpenFailed;
                case RecorderSDKErrorCode.cerrVideoWriteFailed:
                    return Resources.IDS_Error_RecorderSDK_VideoWriteFailed;
                case RecorderSDKErrorCode.cerrAudioConversionFailed:
                    return Resources.IDS_Error_RecorderSDK_AudioConversionFailed;
                case RecorderSDKErrorCode.cerrAudioFormatInvalid:
                    return Resources.IDS_Error_RecorderSDK_AudioFormatInvalid;
                case RecorderSDKErrorCode.cerrAudioFormatUnavailable:
                    return Resources.IDS_Error_RecorderSDK_AudioFormatUnavailable;
                case RecorderSDKErrorCode.cerrAudioDeviceOpenFailed:
                    return Resources.IDS_Error_RecorderSDK_AudioDeviceOpenFailed;
                case RecorderSDKErrorCode.cerrAudioDeviceStartFailed:
                    return Resources.IDS_Error_RecorderSDK_AudioDeviceStartFailed;
                case RecorderSDKErrorCode.cerrAudioFileOpenFailed:
                    return Resources.IDS_Error_RecorderSDK_AudioFileOpenFailed;
                case RecorderSDKErrorCode.cerrAudioWriteFailed:
                    return Resources.IDS_Error_RecorderSDK_AudioWriteFailed;
                case RecorderSDKErrorCode.cerrAviUnsupported:
                    return Resources.IDS_Error_RecorderSDK_AviUnsupported;
                case RecorderSDKErrorCode.cerrVideoCodecOpenFailed:
                    return Resources.IDS_Error_RecorderSDK_VideoCodecOpenFailed;
                case RecorderSDKErrorCode.cerrVideoCodecGetFormatFailed:
                    return Resources.IDS_Error_RecorderSDK_VideoCodecGetFormatFailed;
                case RecorderSDKErrorCode.cerrVideoCodecGetInfoFailed:
                    return Resources.IDS_Error_RecorderSDK_VideoCodecGetInfoFailed;
                case RecorderSDKErrorCode.cerrVideoCompressionFailed:
                    return Resources.IDS_Error_RecorderSDK_VideoCompressionFailed;
                case RecorderSDKErrorCode.cerrDiskSpaceLow:
                    return Resources.IDS_Error_RecorderSDK_DiskSpaceLow;
                case RecorderSDKErrorCode.cerrSysAudioSetupFailed:
                    return Resources.IDS_Error_RecorderSDK_SysAudioSetupFailed;
                case RecorderSDKErrorCode.cerrSysAudioDestFileOpenFailed:
                    return Resources.IDS_Error_RecorderSDK_SysAudioDestFileOpenFailed;
                case RecorderSDKErrorCode.cerrSysAudioHeaderWriteFailed:
                    return Resources.IDS_Error_RecorderSDK_SysAudioHeaderWriteFailed;
                case RecorderSDKErrorCode.cerrSysAudioFileTruncated:
                    return Resources.IDS_Error_RecorderSDK_SysAudioFileTruncated;
                case RecorderSDKErrorCode.cerrVideoStreamSetupFailed:
                    return Resources.IDS_Error_RecorderSDK_VideoStreamSetupFailed;
                case RecorderSDKErrorCode.cerrAudioStreamSetupFailed:
                    return Resources.IDS_Error_RecorderSDK_AudioStreamSetupFailed;
                case RecorderSDKErrorCode.cerrAudioDeviceRemoved:
                    return Resources.IDS_Error_RecorderSDK_AudioDeviceRemoved;
                case RecorderSDKErrorCode.cerrAudioDeviceAccessDenied:
                    return Resources.IDS_Error_RecorderSDK_AudioDeviceAccessDenied;
                case RecorderSDKErrorCode.cerrMFAudioWriteFailed:
                    return Resources.IDS_Error_RecorderSDK_MFAudioWriterFailed;
                // The capture-window codes use the SelectedWindowClosed and WindowCaptureFailed
                // resources, so search by resource name, not code name, when editing their text.
                case RecorderSDKErrorCode.cerrVideoCaptureWindowClosed:
                    return Resources.IDS_Error_RecorderSDK_SelectedWindowClosed;
                case RecorderSDKErrorCode.cerrVideoCaptureWindowCannotCapture:
                    return Resources.IDS_Error_RecorderSDK_WindowCaptureFailed;
                case RecorderSDKErrorCode.cerrFailedToInitRecording:
                    return Resources.IDS_Error_RecorderSDK_FailedToInitRecording;
                case RecorderSDKErrorCode.cerrFailedToStartRecording:
                    return Resources.IDS_Error_RecorderSDK_FailedToStartRecording;
                case RecorderSDKErrorCode.cerrFailedToStopRecording:
                    return Resources.IDS_Error_RecorderSDK_FailedToStopRecording;
                case RecorderSDKErrorCode.cerrRenderingStepCanceledByUser:
                    return Resources.IDS_Error_RecorderSDK_RenderingStepCanceledByUser;
                case RecorderSDKErrorCode.cerrFailedToPauseRecording:
                    return Resources.IDS_Error_RecorderSDK_FailedToPauseRecording;
                case RecorderSDKErrorCode.cerrFailedToResumeRecording:
                    return Resources.IDS_Error_RecorderSDK_FailedToResumeRecording;
                case RecorderSDKErrorCode.cerrFailedToAbortRecording:
                    return Resources.IDS_Error_RecorderSDK_FailedToAbortRecording;
                case RecorderSDKErrorCode.cerrFailedToSetCallbackModeOutput:
                    return Resources.IDS_Error_RecorderSDK_FailedToSetCallbackModeOutput;
                case RecorderSDKErrorCode.cerrFailedToSetType2AVIOutput:
                    return Resources.IDS_Error_RecorderSDK_FailedToSetType2AVIOutput;
                case RecorderSDKErrorCode.cerrFailedToSetRecordingRegion:
                    return Resources.IDS_Error_RecorderSDK_FailedToSetRecordingRegion;
                case RecorderSDKErrorCode.cerrFailedToSetTemporaryFolder:
                    return Resources.IDS_Error_RecorderSDK_FailedToSetTemporaryFolder;
                // Any recorder code not listed above gives the generic text, so the user still
                // sees a dialog, but without a specific reason.
                default:
                    return Resources.IDS_Error_Unknown;
            }
        }

        /// <summary>
        /// Reports only webcam errors; errors from the other SDKs are dropped here without a
        /// dialog. Unlike HandleSDKError, it uses the general camera template instead of the SDK
        /// template, and it gives device-not-available a dedicated camera-in-use message.
        /// </summary>
        public void HandleWebcamSDKErrorInPreview(RecorderInterop.SDKErrorEventArgs e)
        {
            if (e.SDK != RecorderInterop.SDKType.WebcamSDK)
            {
                return;
            }

            // Same unchecked cast as in HandleSDKError; unknown numbers yield the unknown-error
            // text.
            var webcamErrorCode = (WebcamSDKErrorCode)e.ErrorCode;

            if (webcamErrorCode == WebcamSDKErrorCode.wseDeviceNotAvailable)
            {
                // Returns straight after, so the lookup's device-not-available text is never shown
                // during preview.
                this._recorderDialogDisplayer.ShowMessage(Resources.IDS_Error_CameraInUse, MessageBoxImage.Error);

                return;
            }

            var webcamErrorMsg = this.ErrorMessageFromWebcamSDK(webcamErrorCode);

            // For example, wseStartGroupFailed places the start-group text as argument 0 of the
            // general camera-error template.
            this._recorderDialogDisplayer.ShowMessage(string.Format(Resources.IDS_Error_GeneralCameraError, webcamErrorMsg), MessageBoxImage.Error);
        }
    }
}
