/*
 * Declares the native recording engine as the app drives it: error and volume events, session
 * control, capture source toggles, screen and camera settings, device lists, audio monitors, crash
 * recovery, window masking and the folder picker. The WindowInformation alias selects the interop
 * type that SetCaptureWindow takes. RecorderWindowViewModel relies on the pause and resume results
 * to decide whether to change its RecordingState.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CamtasiaRecorder.Camera;
using WindowInformation = WPFRecorderInteropTypes.DataTypes.WindowInformation;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    /// <summary>
    /// The native recorder engine as the recorder's classes call it; <see cref="Recorder"/> implements it.
    /// </summary>
    public interface IRecorder
    {
        /// <summary>
        /// RecorderWindowViewModel.Initialize subscribes here and passes each error to
        /// SDKErrorHandler.
        /// </summary>
        event EventHandler<SDKErrorEventArgs> SDKErrorRaised;
        event EventHandler<VolumeUpdatedArgs> SystemVolumeUpdated;
        event EventHandler<VolumeUpdatedArgs> MicrophoneVolumeUpdated;
        event EventHandler<EventArgs> MicPrimaryVolumeChanged;
        void Initialize(nint hinstance);
        void ShowCameraPreview(nint prevewHwnd, bool mirror);
        void StopCameraPreview(nint prevewHwnd);
        /// <summary>
        /// The flag asks for a countdown; RecorderWindowViewModel passes false.
        /// </summary>
        void StartRecording(bool showCountDown);
        void AbortRecording();
        void StopRecording();
        /// <summary>
        /// On a false result the caller leaves its state unchanged; it uses ResumeRecording's
        /// result the same way.
        /// </summary>
        bool PauseRecording();
        bool ResumeRecording();
        int DurationMS();
        bool HasSDKError();
        void SetCaptureCamera(bool enable);
        bool GetCameraCapture();
        string GetCameraDeviceName();
        void SetCaptureScreen(bool enable);
        bool GetCaptureScreen();
        void SetCaptureMicrophone(bool enable);
        bool GetMicrophoneCapture();
        string GetMicrophoneDeviceName();
        void SetCaptureSystemAudio(bool enable);
        bool GetSystemAudioCapture();
        void SetOutputPath(string outputPath);
        void SetTRECFileName(string trecFullPath);
        void SetRecordingRect(Rectangle rect);
        Rectangle GetRecordingRect();
        void SetScreenMaxFrameRate(int frameRate);
        void SetScreenEncoder(ScreenEncoderMode mode);
        void SetCameraWidth(int width);
        int GetCameraWidth();
        void SetCameraHeight(int height);
        int GetCameraHeight();
        void SetCameraPreviewMirror(nint previewHwnd, bool mirror);
        void SetCameraFrameRate(int frameRate);
        int GetCameraFrameRate();
        List<string> LoadAudioDevices();
        void ChangeAudioDeviceTo(string audioDeviceData);
        /// <summary>
        /// Each camera is a pair of strings, unlike LoadAudioDevices, which gives a single string
        /// per device.
        /// </summary>
        List<Tuple<string, string>> LoadCameraDevices();
        WebcamError ChangeCameraDeviceTo(string cameraName);
        void CreateAndStartSystemAudioMonitor();
        void DestroyMicMonitors();
        void DestroySystemAudioMonitor();
        int MaxVolumeLevel();
        int CurrentVolumeLevel();
        void SetCurrentVolumeLevel(int volume);
        bool StopWebcamEngine();
        List<CameraFormat> RetrieveCameraFormats(string cameraId);
        /// <summary>
        /// Takes the temporary recording folder, the damaged recording and the recovered target,
        /// and reports success as a bool.
        /// </summary>
        bool RecoverRecording(string tempRecordingFolder, string bustedRecording, string recoveredRecording);
        bool MaskWindow(nint hwnd, bool isMaskWindow);
        bool IsWindowMaskingAvailable();
        void SetEnableYellowBorder(bool enable);
        bool IsYellowBorderToggleable();
        bool CanAccessMicrophone();
        bool HasAudioPlaybackDevice();
        void AddMarkerToRecording();
        ScreenCaptureEngineType GetScreenCaptureEngine();
        void SetCaptureWindow(WindowInformation windowInformation);
        /// <summary>
        /// Takes an owner window handle and a start folder, and returns the chosen folder as a
        /// string.
        /// </summary>
        string SelectFolder(nint owner, string startFolder);
    }
}
