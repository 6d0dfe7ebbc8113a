/*
 * Declares the recorder operations a UI drives through a native layer: choosing screen, camera,
 * microphone and system audio sources, and setting the output path, recording rectangle, frame
 * rate and encoder. It also covers starting, pausing, resuming, stopping or aborting capture.
 * Events report SDK errors and volume levels back to listeners. The interface further covers
 * device lists, camera formats, volume control, window masking, the capture window and rebuilding
 * a recording from a temporary folder.
 */
using System;
using System.Collections.Generic;
using CrashReportingDependencies;
using WPFRecorderInteropTypes.EventArg;
using WPFRecorderInteropTypes.DataTypes;

namespace WPFRecorderInteropTypes
{
    public interface IRecorderGate : IInteropCrasher
    {
        //Event
        event EventHandler<SDKErrorEventArgs> SDKErrorRaised;
        event EventHandler<VolumeUpdatedArgs> SystemVolumeUpdated;
        event EventHandler<VolumeUpdatedArgs> MicrophoneVolumeUpdated;
        event EventHandler<EventArgs> MicPrimaryVolumeChanged;

        void Initialize(IntPtr hinstance);
        void ShowCameraPreview(IntPtr prevewHwnd, bool mirror);
        void StopCameraPreview(IntPtr prevewHwnd);
        void AbortRecording();
        void StartRecording(bool showCountDown);
        void StopRecording();
        /// <summary>
        /// Pause and resume return a bool, unlike start and stop, so callers get a result flag for
        /// these two state changes.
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
        void SetRecordingRect(System.Drawing.Rectangle rect);
        System.Drawing.Rectangle GetRecordingRect();
        void SetScreenMaxFrameRate(int frameRate);
        void SetScreenEncoder(ScreenEncoderMode mode);

        void SetCameraWidth(int width);
        int GetCameraWidth();

        void SetCameraHeight(int height);
        int GetCameraHeight();

        void SetCameraPreviewMirror(IntPtr previewHwnd, bool mirror);

        /// <summary>
        /// The frame rate here is an int, while CameraFormat stores it as a float, so a format's
        /// rate must be converted before it is passed in.
        /// </summary>
        void SetCameraFrameRate(int frameRate);
        int GetCameraFrameRate();
      
        List<string> LoadAudioDevices();
        void ChangeAudioDeviceTo(string audioDeviceData);

        /// <summary>
        /// Each camera entry is a pair of strings; ChangeCameraDeviceTo takes a camera name and
        /// returns an int, while RetrieveCameraFormats takes a camera id.
        /// </summary>
        List<Tuple<string, string>> LoadCameraDevices();
        int ChangeCameraDeviceTo(string cameraName);

        void CreateAndStartSystemAudioMonitor();
        void DestroyMicMonitors();
        void DestroySystemAudioMonitor();

        int MaxVolumeLevel();
        int CurrentVolumeLevel();
        void SetCurrentVolumeLevel(int volume);

        bool StopWebcamEngine();
        List<CameraFormat> RetrieveCameraFormats(string cameraId);

        /// <summary>
        /// Takes the tempRecordingFolder, bustedRecording and recoveredRecording paths and returns
        /// a bool for the outcome.
        /// </summary>
        bool RecoverRecording(string tempRecordingFolder, string bustedRecording, string recoveredRecording);

        bool MaskWindow(IntPtr hwnd, bool isMaskWindow);
        bool IsWindowMaskingAvailable();
        void SetEnableYellowBorder(bool enable);
        bool IsYellowBorderToggleable();

        bool CanAccessMicrophone();
        bool HasAudioPlaybackDevice();

        string SelectFolder(IntPtr handle, string directory);

        void AddMarkerToRecording();

        ScreenCaptureEngine GetScreenCaptureEngine();
        /// <summary>
        /// Takes a WindowInformation such as one yielded by IWindowEnumerator.
        /// </summary>
        void SetCaptureWindow(WindowInformation windowInformation);
    }
}
