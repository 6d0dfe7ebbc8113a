/*
 * Wraps the native recorder SDK in a managed IRecorder. The constructor starts GDI+ and creates
 * the settings, manager, callback adaptor and window-masker handles, and Dispose tears them down
 * in a fixed order. Capture options go into the settings handle, or into screen, camera and
 * system-audio sub-handles fetched from it on each call. Device work goes through audio and camera
 * sub-managers fetched from the manager, and each call returns a neutral value when a handle comes
 * back zero. Initialize must run before native errors and audio peaks reach this class; it hands
 * the native side delegates kept in fields, and their callbacks become the public events. The
 * process of a captured window is remembered so that later system-audio changes stay tied to it.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using CamtasiaRecorder.Camera;
using ObsaDex.Win32;
using CamtasiaRecorder.NativeMethods.BrowseForFolderInterop;
using WindowInformation = WPFRecorderInteropTypes.DataTypes.WindowInformation;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    /// <summary>
    /// Call Dispose to release the native handles; if it is never called, the finalizer runs the
    /// same teardown.
    /// </summary>
    public sealed class Recorder : IRecorder, IDisposable
    {
        // ---- Constants ----

        /// <summary>
        /// Reference time units per second (100-nanosecond units), for converting FPS to frame duration.
        /// </summary>
        const long RefTimePerSec = 10000000;

        /// <summary>
        /// Default camera capture size used until a camera is selected/configured.
        /// </summary>
        const int DefaultCameraWidth = 1920;
        const int DefaultCameraHeight = 1080;

        /// <summary>
        /// 333,333 100-nanosecond units ≈ 30 FPS.
        /// </summary>
        const long DefaultFrameDuration = 333_333;

        // ---- State ----

        private readonly nint _recorderSettings;
        /// <summary>
        /// Built from _recorderSettings in the constructor; recording, preview and error-listener
        /// calls go through it, and it hands out the audio device, camera device and peak-listener
        /// adaptor sub-handles on demand.
        /// </summary>
        private readonly nint _recorderManager;
        private readonly nint _recorderCallbackAdaptor;
        private readonly nint _windowMasker;
        /// <summary>
        /// Token returned by GdiplusStartup; a zero token makes Dispose skip the GDI+ shutdown.
        /// </summary>
        private readonly nint _gdiPlusToken;
        /// <summary>
        /// Not readonly because it is created in AddPeakListener and zeroed after it is destroyed;
        /// zero means no listener exists, and RemovePeakListener and Dispose then skip it.
        /// </summary>
        private nint _audioPeakListener;

        // Keep the delegate instances alive for the lifetime of the native registrations so the unmanaged
        // thunks remain valid (the native side does not retain the managed wrapper).
        private VolumeUpdateCallback? _volumeUpdateCallback;
        private AudioVolumeLevelChangedCallback? _primaryVolumeChangedCallback;
        private RecorderErrorCallback? _recorderErrorCallback;
        private WebcamErrorCallback? _webcamErrorCallback;
        private TrecErrorCallback? _trecErrorCallback;

        /// <summary>
        /// Set only at the very end of Dispose, so a second call, including the one from the
        /// finalizer, returns at once.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Raised (on the UI thread) when the recorder SDK reports a global error.
        /// </summary>
        public event EventHandler<SDKErrorEventArgs>? SDKErrorRaised;

        /// <summary>
        /// Raised when the system audio peak is updated. Delivered on a background audio thread; marshal to the UI thread if needed.
        /// </summary>
        public event EventHandler<VolumeUpdatedArgs>? SystemVolumeUpdated;

        /// <summary>
        /// Raised when the microphone audio peak is updated. Delivered on a background audio thread; marshal to the UI thread if needed.
        /// </summary>
        public event EventHandler<VolumeUpdatedArgs>? MicrophoneVolumeUpdated;

        /// <summary>
        /// Raised when the primary microphone's volume level has changed (device parameter change).
        /// Delivered on a background audio thread; marshal to the UI thread if needed.
        /// </summary>
        public event EventHandler<EventArgs>? MicPrimaryVolumeChanged;

        /// <summary>
        /// Process that owns the window chosen by SetCaptureWindow, or -1 when a region is
        /// captured; SetCaptureSystemAudio reads it to scope system audio to that process again
        /// after resetting it to defaults.
        /// </summary>
        private int _captureProcessId = -1;

        public Recorder()
        {
            // The native handles below are released in Dispose().

            // GDI+ must be up before the recorder/callback handles are created (the SDK's bitmap/thumbnail
            // work uses GDI+). Shut it down in Dispose().
            _gdiPlusToken = GdiPlusInitNativeMethods.Startup();

            // Settings are created first because the manager is created from them and Dispose
            // destroys them only after the manager.
            _recorderSettings = RecorderSettingsNativeMethods.RecorderSettings_Create();
            string registryKeyPath = EditionConstantsCS.RegistryKeyPathProvider.CamtasiaRegistryKeyPath;
            // The manager receives the settings handle and the edition's registry key path.
            _recorderManager = RecorderManagerNativeMethods.RecorderManager_Create(_recorderSettings, nint.Zero, registryKeyPath);
            // The adaptor is wired to the manager only in Initialize, so native errors raised
            // before that call are not forwarded.
            _recorderCallbackAdaptor = RecorderCallbackAdaptorNativeMethods.RecorderCallbackAdaptor_Create();
            _windowMasker = WindowMaskerNativeMethods.WindowMasker_Create();
        }

        /// <summary>
        /// Builds a little-endian FourCC from four ASCII characters (the MAKEFOURCC convention used by
        /// Microsoft's MMIO headers).
        /// </summary>
        private static int MmioFourCc(char c0, char c1, char c2, char c3)
        {
            // Each character fills one byte, lowest first: 't','s','c','2' (0x74, 0x73, 0x63,
            // 0x32) give 0x74 | 0x7300 | 0x630000 | 0x32000000 = 0x32637374; a character above
            // 0xFF would spill into the next byte.
            return (c0) | (c1 << 8) | (c2 << 16) | (c3 << 24);
        }

        /// <summary>
        /// Call after construction. It sets the app instance for input hooks and then registers the
        /// error and peak listeners; without this call no SDKErrorRaised or volume events fire.
        /// </summary>
        public void Initialize(nint hinstance)
        {
            InputHooksNativeMethods.InputHooks_SetAppInstance(hinstance);
            AddErrorListener();
            AddPeakListener();
        }

        private void AddErrorListener()
        {
            _recorderErrorCallback = OnRecorderSDKError;
            _webcamErrorCallback = OnWebcamSDKError;
            _trecErrorCallback = OnTrecSDKError;

            // The two null slots leave those adaptor callbacks unset; only the three error
            // callbacks are wired.
            RecorderCallbackAdaptorNativeMethods.RecorderCallbackAdaptor_SetCallback(
                _recorderCallbackAdaptor, null, null,
                _recorderErrorCallback, _webcamErrorCallback, _trecErrorCallback);
            // One adaptor serves the manager as recorder-state listener, webcam-state listener and
            // error-message listener.
            RecorderManagerNativeMethods.RecorderManager_AddRecorderStateChangeListener(_recorderManager, _recorderCallbackAdaptor);
            RecorderManagerNativeMethods.RecorderManager_AddWebcamStateChangeListener(_recorderManager, _recorderCallbackAdaptor);
            RecorderManagerNativeMethods.RecorderManager_RegisterErrorMessageListener(_recorderManager, _recorderCallbackAdaptor);
        }

        private void RemoveErrorListener()
        {
            // Only the error-message registration is undone here, because the adaptor stays a
            // state listener until the manager is destroyed, so its callbacks are cleared first.
            RecorderCallbackAdaptorNativeMethods.RecorderCallbackAdaptor_ClearCallback(_recorderCallbackAdaptor);
            RecorderManagerNativeMethods.RecorderManager_UnregisterErrorMessageListener(_recorderManager, _recorderCallbackAdaptor);
        }

        private void AddPeakListener()
        {
            // If creation fails the field stays zero: no callbacks are set, and the later remove
            // and destroy steps skip it.
            _audioPeakListener = AudioPeakListenerNativeMethods.AudioPeakListener_Create();
            if (_audioPeakListener == nint.Zero)
            {
                return;
            }

            _volumeUpdateCallback = OnVolumeUpdated;
            _primaryVolumeChangedCallback = OnPrimaryVolumeChanged;
            AudioPeakListenerNativeMethods.AudioPeakListener_SetCallback(
                _audioPeakListener, _volumeUpdateCallback, _primaryVolumeChangedCallback);

            // With no adaptor from the manager, the listener keeps its callbacks but is never
            // registered; Dispose still destroys it.
            nint audioPeakListenerAdaptor = RecorderManagerNativeMethods.RecorderManager_GetAudioPeakListenerAdaptor(_recorderManager);
            if (audioPeakListenerAdaptor == nint.Zero)
            {
                return;
            }
            AudioPeakListenerNativeMethods.AudioPeakListenerAdaptor_RegisterAudioPeakListener(audioPeakListenerAdaptor, _audioPeakListener);
        }

        private void RemovePeakListener()
        {
            if (_audioPeakListener == nint.Zero)
            {
                return;
            }

            // Teardown order is: clear the callbacks, unregister from the adaptor, then stop the
            // manager's peak engine; the listener handle itself is destroyed afterwards by
            // Dispose.
            AudioPeakListenerNativeMethods.AudioPeakListener_ClearCallback(_audioPeakListener);

            nint audioPeakListenerAdaptor = RecorderManagerNativeMethods.RecorderManager_GetAudioPeakListenerAdaptor(_recorderManager);
            if (audioPeakListenerAdaptor != nint.Zero)
            {
                AudioPeakListenerNativeMethods.AudioPeakListenerAdaptor_UnregisterAudioPeakListener(audioPeakListenerAdaptor, _audioPeakListener);
            }

            nint audioDeviceManager = RecorderManagerNativeMethods.RecorderManager_GetAudioDeviceManager(_recorderManager);
            if (audioDeviceManager != nint.Zero)
            {
                AudioDeviceManagerNativeMethods.AudioDeviceManager_StopAudioPeakEngine(audioDeviceManager);
            }
        }

        /// <summary>
        /// Delivered on the native audio thread, not the UI thread; the event is raised inline
        /// without marshalling.
        /// </summary>
        private void OnVolumeUpdated(int volume, bool isSystemAudio)
        {
            // The flag picks the event, true for SystemVolumeUpdated and false for
            // MicrophoneVolumeUpdated, and both receive the same Volume value.
            var args = new VolumeUpdatedArgs { Volume = volume };
            if (isSystemAudio)
            {
                SystemVolumeUpdated?.Invoke(this, args);
            }
            else
            {
                MicrophoneVolumeUpdated?.Invoke(this, args);
            }
        }

        /// <summary>
        /// Delivered on the native audio-changed callback thread, not the UI thread; the event is
        /// raised inline without marshalling.
        /// </summary>
        private void OnPrimaryVolumeChanged()
        {
            MicPrimaryVolumeChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Each SDK's error callback tags the code with its source before handing it to the shared
        /// raiser.
        /// </summary>
        private void OnRecorderSDKError(int errorCode)
        {
            RaiseSDKErrorOnUIThread(SDKType.RecorderSDK, errorCode);
        }

        private void OnWebcamSDKError(int errorCode)
        {
            RaiseSDKErrorOnUIThread(SDKType.WebcamSDK, errorCode);
        }

        private void OnTrecSDKError(int errorCode)
        {
            RaiseSDKErrorOnUIThread(SDKType.TrecSDK, errorCode);
        }

        /// <summary>
        /// Error callbacks are not guaranteed to arrive on the UI thread. If raised off the UI thread
        /// (e.g. the recorder thread), marshal to the application dispatcher so subscribers — which
        /// show dialogs / update UI — always run on the UI thread. If there is no application yet
        /// (or dispatch is unavailable), raise inline rather than dropping the error.
        /// </summary>
        private void RaiseSDKErrorOnUIThread(SDKType sdk, int errorCode)
        {
            var args = new SDKErrorEventArgs { SDK = sdk, ErrorCode = errorCode };
            // With no WPF Application, Current is null and the event is raised on whatever thread
            // delivered the error.
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher is null || dispatcher.CheckAccess())
            {
                SDKErrorRaised?.Invoke(this, args);
            }
            else
            {
                // BeginInvoke queues the call without waiting, so the native callback returns
                // before subscribers run; Send is the highest dispatcher priority, and the handler
                // list is read when the lambda runs, not when the error arrived.
                dispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.Send,
                    new Action(() => SDKErrorRaised?.Invoke(this, args)));
            }
        }

        /// <summary>
        /// The preview is shown in the given window handle with the mirror flag; StopCameraPreview
        /// must be given the same handle.
        /// </summary>
        public void ShowCameraPreview(nint prevewHwnd, bool mirror)
        {
            RecorderManagerNativeMethods.RecorderManager_ShowCameraPreview(_recorderManager, prevewHwnd, mirror);
        }

        public void StopCameraPreview(nint prevewHwnd)
        {
            RecorderManagerNativeMethods.RecorderManager_StopCameraPreview(_recorderManager, prevewHwnd);
        }

        /// <summary>
        /// The start-paused flag is set to showCountDown only around this Start call and then put
        /// back to false, so the settings no longer carry it afterwards.
        /// </summary>
        public void StartRecording(bool showCountDown)
        {
            RecorderSettingsNativeMethods.RecorderSettings_SetStartPaused(_recorderSettings, showCountDown);
            RecorderManagerNativeMethods.RecorderManager_Start(_recorderManager, false);
            RecorderSettingsNativeMethods.RecorderSettings_SetStartPaused(_recorderSettings, false);
        }

        public void AbortRecording()
        {
            RecorderManagerNativeMethods.RecorderManager_Abort(_recorderManager);
        }

        public void StopRecording()
        {
            RecorderManagerNativeMethods.RecorderManager_Stop(_recorderManager);
        }

        public bool PauseRecording()
        {
            return RecorderManagerNativeMethods.RecorderManager_Pause(_recorderManager);
        }

        public bool ResumeRecording()
        {
            return RecorderManagerNativeMethods.RecorderManager_Resume(_recorderManager);
        }

        /// <summary>
        /// The native duration is narrowed with checked, so a value above int.MaxValue
        /// (2,147,483,647 ms, about 24.8 days) throws OverflowException instead of wrapping.
        /// </summary>
        public int DurationMS()
        {
            return checked((int)RecorderManagerNativeMethods.RecorderManager_DurationMS(_recorderManager));
        }

        public bool HasSDKError()
        {
            // True when any of the three codes in the manager's last error is nonzero; for example
            // recorder 0, trec 0, webcam 5 gives true.
            GoTRECErrorCode errorCode = RecorderManagerNativeMethods.RecorderManager_GetLastErrorCode(_recorderManager);
            return errorCode.RecorderSDKError != 0 || errorCode.TrecSDKError != 0 || errorCode.WebcamSDKError != 0;
        }

        public void SetCaptureCamera(bool enable)
        {
            RecorderSettingsNativeMethods.RecorderSettings_SetCaptureCamera(_recorderSettings, enable);
        }

        public bool GetCameraCapture()
        {
            return RecorderSettingsNativeMethods.RecorderSettings_CaptureCamera(_recorderSettings);
        }

        /// <summary>
        /// Returns an empty string when there is no camera device manager or when the current index
        /// falls outside the device list, for example -1 or an index equal to the list length.
        /// </summary>
        public string GetCameraDeviceName()
        {
            nint cameraDeviceManager = RecorderManagerNativeMethods.RecorderManager_GetCameraDeviceManager(_recorderManager);
            if (cameraDeviceManager == nint.Zero)
            {
                return string.Empty;
            }

            VideoDevice[] cameras = CameraDeviceManagerNativeMethods.GetCameraDevices(cameraDeviceManager);
            int currentIndex = CameraDeviceManagerNativeMethods.CameraDeviceManager_GetCurrentCameraIndex(cameraDeviceManager);
            if (currentIndex >= 0 && currentIndex < cameras.Length)
            {
                return cameras[currentIndex].Name;
            }
            return string.Empty;
        }

        public void SetCaptureScreen(bool enable)
        {
            RecorderSettingsNativeMethods.RecorderSettings_SetCaptureScreen(_recorderSettings, enable);
        }

        public bool GetCaptureScreen()
        {
            return RecorderSettingsNativeMethods.RecorderSettings_CaptureScreen(_recorderSettings);
        }

        public void SetCaptureMicrophone(bool enable)
        {
            RecorderSettingsNativeMethods.RecorderSettings_SetUseAudio(_recorderSettings, enable);
        }

        public bool GetMicrophoneCapture()
        {
            return RecorderSettingsNativeMethods.RecorderSettings_UseAudio(_recorderSettings);
        }

        /// <summary>
        /// Returns the device ID string of the first device audio settings entry, read through the
        /// UTF-8 helper; the other entries are fetched but unused, and zero entries give an empty
        /// string.
        /// </summary>
        public string GetMicrophoneDeviceName()
        {
            int deviceCount = RecorderSettingsNativeMethods.RecorderSettings_GetDeviceAudioSettingsCount(_recorderSettings);
            if (deviceCount <= 0)
            {
                return string.Empty;
            }

            var handles = new nint[deviceCount];
            RecorderSettingsNativeMethods.RecorderSettings_GetDeviceAudioSettings(_recorderSettings, handles, deviceCount);
            return DeviceAudioSettingsNativeMethods.GetDeviceAudioSettingsDeviceId(handles[0]);
        }

        /// <summary>
        /// Enabling resets system audio to defaults and then, if SetCaptureWindow chose a window,
        /// limits it again to that window's process; disabling clears the system audio settings.
        /// </summary>
        public void SetCaptureSystemAudio(bool enable)
        {
            if (enable)
            {
                RecorderSettingsNativeMethods.RecorderSettings_SetSystemAudioSettingsToDefault(_recorderSettings);
                if (_captureProcessId != -1)
                {
                    nint systemAudioSettings = RecorderSettingsNativeMethods.RecorderSettings_SystemAudioSettings(_recorderSettings);
                    if (systemAudioSettings != nint.Zero)
                    {
                        // At this point _captureProcessId is not -1 and came from a checked cast
                        // of a uint, so it is non-negative and the checked cast back to uint
                        // holds.
                        SystemAudioSettingsNativeMethods.SystemAudioSettings_SetSystemAudioForProcess(systemAudioSettings, checked((uint)_captureProcessId));
                    }
                }
            }
            else
            {
                RecorderSettingsNativeMethods.RecorderSettings_ClearSystemAudioSettings(_recorderSettings);
            }
        }

        public bool GetSystemAudioCapture()
        {
            return RecorderSettingsNativeMethods.RecorderSettings_IsSystemAudioCapture(_recorderSettings);
        }

        public void SetOutputPath(string outputPath)
        {
            RecorderSettingsNativeMethods.RecorderSettings_SetOutputPath(_recorderSettings, outputPath);
        }

        public void SetTRECFileName(string trecFullPath)
        {
            RecorderSettingsNativeMethods.RecorderSettings_SetTrecFileName(_recorderSettings, trecFullPath);
        }

        public void SetRecordingRect(Rectangle rect)
        {
            nint screenSettings = RecorderSettingsNativeMethods.RecorderSettings_ScreenSettings(_recorderSettings);
            if (screenSettings == nint.Zero)
            {
                return;
            }

            // Choosing a region drops the stored window process, so a later
            // SetCaptureSystemAudio(true) leaves audio unscoped.
            ScreenSettingsNativeMethods.ScreenSettings_SetCaptureTargetRegion(screenSettings, new NativeRect(rect.X, rect.Y, rect.Width, rect.Height));
            _captureProcessId = -1;

            bool hasSystemAudioSettings = RecorderSettingsNativeMethods.RecorderSettings_SystemAudioSettings(_recorderSettings) != nint.Zero;
            if (hasSystemAudioSettings)
            {
                // Resetting to defaults removes any per-process scope that SetCaptureWindow set;
                // with no system audio settings there is nothing to reset.
                RecorderSettingsNativeMethods.RecorderSettings_SetSystemAudioSettingsToDefault(_recorderSettings);
            }
        }

        public Rectangle GetRecordingRect()
        {
            nint screenSettings = RecorderSettingsNativeMethods.RecorderSettings_ScreenSettings(_recorderSettings);
            if (screenSettings == nint.Zero)
            {
                return Rectangle.Empty;
            }

            // The native region is copied field by field into a System.Drawing.Rectangle; with no
            // screen settings the method returns Rectangle.Empty.
            ScreenSettingsNativeMethods.ScreenSettings_Region(screenSettings, out NativeRect rect);
            return new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
        }

        public void SetScreenMaxFrameRate(int frameRate)
        {
            nint screenSettings = RecorderSettingsNativeMethods.RecorderSettings_ScreenSettings(_recorderSettings);
            if (screenSettings != nint.Zero)
            {
                // With no screen settings this does nothing, and the frame rate is passed through
                // unchecked.
                ScreenSettingsNativeMethods.ScreenSettings_SetDesiredFps(screenSettings, frameRate);
            }
        }

        /// <summary>
        /// FourCC codec for TSC2 screen capture. Computed via the MMIO MAKEFOURCC convention.
        /// </summary>
        private static readonly int FourCcTsc2 = MmioFourCc('t', 's', 'c', '2');

        /// <summary>
        /// FourCC codec for H264-over-Media-Foundation screen capture. Computed via MMIO MAKEFOURCC.
        /// </summary>
        private static readonly int FourCcH264 = MmioFourCc('h', '2', '6', '4');

        public void SetScreenEncoder(ScreenEncoderMode mode)
        {
            nint screenSettings = RecorderSettingsNativeMethods.RecorderSettings_ScreenSettings(_recorderSettings);
            if (screenSettings == nint.Zero)
            {
                return;
            }

            // The callback mode and the codec are always set as a pair; any enum value other than
            // these two cases changes neither.
            switch (mode)
            {
                case ScreenEncoderMode.TSC2:
                    ScreenSettingsNativeMethods.ScreenSettings_SetScreenRecordingCallbackMode(screenSettings, ScreenRecordingCallbackMode.TSC2);
                    ScreenSettingsNativeMethods.ScreenSettings_SetCodec(screenSettings, FourCcTsc2);
                    break;
                case ScreenEncoderMode.H264CompressedViaMF:
                    ScreenSettingsNativeMethods.ScreenSettings_SetScreenRecordingCallbackMode(screenSettings, ScreenRecordingCallbackMode.H264CompressedViaMF);
                    ScreenSettingsNativeMethods.ScreenSettings_SetCodec(screenSettings, FourCcH264);
                    break;
            }
        }

        public void SetCameraWidth(int width)
        {
            // Camera setters act only on the first camera settings entry and do nothing when there
            // is none.
            nint cameraSettings = FirstCameraSettings();
            if (cameraSettings != nint.Zero)
            {
                CameraSettingsNativeMethods.CameraSettings_SetWidth(cameraSettings, width);
            }
        }

        public int GetCameraWidth()
        {
            nint cameraSettings = FirstCameraSettings();
            if (cameraSettings == nint.Zero)
            {
                return DefaultCameraWidth; // reasonable default until a camera is configured
            }
            return CameraSettingsNativeMethods.CameraSettings_Width(cameraSettings);
        }

        public void SetCameraHeight(int height)
        {
            nint cameraSettings = FirstCameraSettings();
            if (cameraSettings != nint.Zero)
            {
                CameraSettingsNativeMethods.CameraSettings_SetHeight(cameraSettings, height);
            }
        }

        public int GetCameraHeight()
        {
            nint cameraSettings = FirstCameraSettings();
            if (cameraSettings == nint.Zero)
            {
                // Like the width getter, this falls back to the constant rather than a native
                // value when no camera settings exist.
                return DefaultCameraHeight;
            }
            return CameraSettingsNativeMethods.CameraSettings_Height(cameraSettings);
        }

        public void SetCameraPreviewMirror(nint previewHwnd, bool mirror)
        {
            RecorderManagerNativeMethods.RecorderManager_SetCameraPreviewMirror(_recorderManager, previewHwnd, mirror);
        }

        public void SetCameraFrameRate(int frameRate)
        {
            nint cameraSettings = FirstCameraSettings();
            // A zero frame rate is skipped, which avoids a division by zero.
            if (cameraSettings != nint.Zero && frameRate != 0)
            {
                // Converts a rate into a duration in 100-nanosecond units by integer division: 30
                // fps gives 10,000,000 / 30 = 333,333, and 60 fps gives 166,666.
                long frameDuration = RefTimePerSec / frameRate;
                CameraSettingsNativeMethods.CameraSettings_SetFrameDuration(cameraSettings, frameDuration);
            }
        }

        public int GetCameraFrameRate()
        {
            // Fixed default frame rate.
            return 30;
        }

        public List<string> LoadAudioDevices()
        {
            // Only device names are returned, in the order of the native list.
            AudioDevice[] devices = AudioUtilNativeMethods.GetAudioRecordingDevices();
            var result = new List<string>(devices.Length);
            foreach (AudioDevice device in devices)
            {
                result.Add(device.Name);
            }
            return result;
        }

        /// <summary>
        /// The string is passed to the audio device manager unchanged; with no manager nothing
        /// happens.
        /// </summary>
        public void ChangeAudioDeviceTo(string audioDeviceData)
        {
            nint audioDeviceManager = RecorderManagerNativeMethods.RecorderManager_GetAudioDeviceManager(_recorderManager);
            if (audioDeviceManager == nint.Zero)
            {
                return;
            }
            AudioDeviceManagerNativeMethods.AudioDeviceManager_ChangeAudioDeviceTo(audioDeviceManager, audioDeviceData);
        }

        public List<Tuple<string, string>> LoadCameraDevices()
        {
            // Returns (DeviceId, DeviceName) pairs.
            nint cameraDeviceManager = RecorderManagerNativeMethods.RecorderManager_GetCameraDeviceManager(_recorderManager);
            if (cameraDeviceManager == nint.Zero)
            {
                return new List<Tuple<string, string>>();
            }

            VideoDevice[] devices = CameraDeviceManagerNativeMethods.GetCameraDevices(cameraDeviceManager);
            var result = new List<Tuple<string, string>>(devices.Length);
            foreach (VideoDevice video in devices)
            {
                result.Add(new Tuple<string, string>(video.Id, video.Name));
            }
            return result;
        }

        /// <summary>
        /// With no camera device manager this returns weNone without switching anything.
        /// </summary>
        public WebcamError ChangeCameraDeviceTo(string cameraName)
        {
            nint cameraDeviceManager = RecorderManagerNativeMethods.RecorderManager_GetCameraDeviceManager(_recorderManager);
            if (cameraDeviceManager == nint.Zero)
            {
                return WebcamError.weNone;
            }
            return CameraDeviceManagerNativeMethods.CameraDeviceManager_ChangeCameraDeviceTo(cameraDeviceManager, cameraName);
        }

        /// <summary>
        /// This and the two destroy-monitor methods below do nothing when the manager has no audio
        /// device manager.
        /// </summary>
        public void CreateAndStartSystemAudioMonitor()
        {
            nint audioDeviceManager = RecorderManagerNativeMethods.RecorderManager_GetAudioDeviceManager(_recorderManager);
            if (audioDeviceManager == nint.Zero)
            {
                return;
            }
            AudioDeviceManagerNativeMethods.AudioDeviceManager_CreateAndStartSystemAudioMonitor(audioDeviceManager);
        }

        public void DestroyMicMonitors()
        {
            nint audioDeviceManager = RecorderManagerNativeMethods.RecorderManager_GetAudioDeviceManager(_recorderManager);
            if (audioDeviceManager == nint.Zero)
            {
                return;
            }
            AudioDeviceManagerNativeMethods.AudioDeviceManager_DestroyMicMonitors(audioDeviceManager);
        }

        public void DestroySystemAudioMonitor()
        {
            nint audioDeviceManager = RecorderManagerNativeMethods.RecorderManager_GetAudioDeviceManager(_recorderManager);
            if (audioDeviceManager == nint.Zero)
            {
                return;
            }
            AudioDeviceManagerNativeMethods.AudioDeviceManager_DestroySystemAudioMonitor(audioDeviceManager);
        }

        /// <summary>
        /// With no audio device manager, both this and CurrentVolumeLevel return 0.
        /// </summary>
        public int MaxVolumeLevel()
        {
            nint audioDeviceManager = RecorderManagerNativeMethods.RecorderManager_GetAudioDeviceManager(_recorderManager);
            if (audioDeviceManager == nint.Zero)
            {
                return 0;
            }
            return AudioDeviceManagerNativeMethods.AudioDeviceManager_MaxMicVolumeLevel(audioDeviceManager);
        }

        public int CurrentVolumeLevel()
        {
            nint audioDeviceManager = RecorderManagerNativeMethods.RecorderManager_GetAudioDeviceManager(_recorderManager);
            if (audioDeviceManager == nint.Zero)
            {
                return 0;
            }

            return AudioDeviceManagerNativeMethods.AudioDeviceManager_CurMicVolumeLevel(audioDeviceManager);
        }

        public void SetCurrentVolumeLevel(int volume)
        {
            nint audioDeviceManager = RecorderManagerNativeMethods.RecorderManager_GetAudioDeviceManager(_recorderManager);
            if (audioDeviceManager == nint.Zero)
            {
                return;
            }

            AudioDeviceManagerNativeMethods.AudioDeviceManager_SetMicVolumeLevel(audioDeviceManager, volume);
        }

        public bool StopWebcamEngine()
        {
            return RecorderManagerNativeMethods.RecorderManager_StopWebcamEngine(_recorderManager);
        }

        public List<CameraFormat> RetrieveCameraFormats(string cameraId)
        {
            nint cameraDeviceManager = RecorderManagerNativeMethods.RecorderManager_GetCameraDeviceManager(_recorderManager);
            if (cameraDeviceManager == nint.Zero)
            {
                return new List<CameraFormat>();
            }

            // Width and Height are narrowed with checked casts, so a value beyond int.MaxValue
            // throws OverflowException; the frame rate is passed on as given.
            CameraVideoFormat[] formats = CameraDeviceManagerNativeMethods.GetCameraVideoFormats(cameraDeviceManager, cameraId);
            var result = new List<CameraFormat>(formats.Length);
            foreach (CameraVideoFormat format in formats)
            {
                result.Add(new CameraFormat(checked((int)format.Width), checked((int)format.Height), format.Framerate));
            }
            return result;
        }

        /// <summary>
        /// Goes straight to the native recoverer with the three paths and uses none of this
        /// instance's handles.
        /// </summary>
        public bool RecoverRecording(string tempRecordingFolder, string bustedRecording, string recoveredRecording)
        {
            return RecovererNativeMethods.Recoverer_Recover(tempRecordingFolder, bustedRecording, recoveredRecording);
        }

        /// <summary>
        /// The flag is passed through to the masker created in the constructor, and the native
        /// result is returned as is.
        /// </summary>
        public bool MaskWindow(nint hwnd, bool isMaskWindow)
        {
            return WindowMaskerNativeMethods.WindowMasker_MaskWindow(_windowMasker, hwnd, isMaskWindow);
        }

        public bool IsWindowMaskingAvailable()
        {
            return WindowMaskerNativeMethods.WindowMasker_IsWindowMaskingAvailable(_windowMasker);
        }

        public void SetEnableYellowBorder(bool enable)
        {
            nint screenSettings = RecorderSettingsNativeMethods.RecorderSettings_ScreenSettings(_recorderSettings);
            if (screenSettings != nint.Zero)
            {
                ScreenSettingsNativeMethods.ScreenSettings_SetEnableYellowBorder(screenSettings, enable);
            }
        }

        public bool IsYellowBorderToggleable()
        {
            return RecorderManagerNativeMethods.RecorderManager_IsYellowBorderToggleable(_recorderManager);
        }

        public bool CanAccessMicrophone()
        {
            // "Cannot access" from the native audio utility, inverted.
            return !AudioUtilNativeMethods.AudioUtil_CannotAccessAudioDevice();
        }

        public bool HasAudioPlaybackDevice()
        {
            nint audioDeviceManager = RecorderManagerNativeMethods.RecorderManager_GetAudioDeviceManager(_recorderManager);
            if (audioDeviceManager == nint.Zero)
            {
                return false;
            }
            // True only when the playback device count is above zero; with no audio device manager
            // it is false.
            return AudioDeviceManagerNativeMethods.AudioDeviceManager_AudioPlaybackDeviceCount(audioDeviceManager) > 0;
        }

        public void AddMarkerToRecording()
        {
            // The marker time is the raw duration in seconds, with no int narrowing: 12,345 ms
            // gives 12.345. It is written as a slide title with empty text.
            double markerTimeSeconds = RecorderManagerNativeMethods.RecorderManager_DurationMS(_recorderManager) / 1000.0;
            RecorderManagerNativeMethods.RecorderManager_WriteSlideTitle(_recorderManager, string.Empty, markerTimeSeconds);
        }

        public ScreenCaptureEngineType GetScreenCaptureEngine()
        {
            return RecorderManagerNativeMethods.RecorderManager_ScreenCaptureEngineType(_recorderManager);
        }

        public void SetCaptureWindow(WindowInformation windowInformation)
        {
            nint screenSettings = RecorderSettingsNativeMethods.RecorderSettings_ScreenSettings(_recorderSettings);
            if (screenSettings == nint.Zero)
            {
                return;
            }

            // Two handles from WindowInformation are used: NativeHandle.Handle sets the capture
            // target, and WindowHandle is used to find the owning process.
            ScreenSettingsNativeMethods.ScreenSettings_SetCaptureTargetWindowInformation(screenSettings, windowInformation.NativeHandle.Handle);

            User32.GetWindowThreadProcessId(windowInformation.WindowHandle, out uint processId);
            // The checked cast throws if the process id exceeds int.MaxValue; keeping the id lets
            // SetCaptureSystemAudio apply the process scope again later.
            _captureProcessId = checked((int)processId);

            nint systemAudioSettings = RecorderSettingsNativeMethods.RecorderSettings_SystemAudioSettings(_recorderSettings);
            if (systemAudioSettings != nint.Zero)
            {
                SystemAudioSettingsNativeMethods.SystemAudioSettings_SetSystemAudioForProcess(systemAudioSettings, processId);
            }

            // Screen capture is switched on as the last step, after the audio scope is set.
            SetCaptureScreen(true);
        }

        /// <summary>
        /// Runs the same teardown as Dispose when it was never called, and does nothing after an
        /// earlier Dispose.
        /// </summary>
        ~Recorder()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }

            // Listeners are removed before any handle is destroyed, so the manager, adaptor and
            // peak listener still exist while they are unregistered.
            RemoveErrorListener();
            RemovePeakListener();

            if (_audioPeakListener != nint.Zero)
            {
                AudioPeakListenerNativeMethods.AudioPeakListener_Destroy(_audioPeakListener);
                _audioPeakListener = nint.Zero;
            }
            // The masker goes before the manager; the adaptor goes after it, as the manager still
            // holds it as recorder-state and webcam-state listener, which the interop cannot
            // remove; settings go after the manager created from them.
            if (_windowMasker != nint.Zero)
            {
                WindowMaskerNativeMethods.WindowMasker_Destroy(_windowMasker);
            }
            if (_recorderManager != nint.Zero)
            {
                RecorderManagerNativeMethods.RecorderManager_Destroy(_recorderManager);
            }
            if (_recorderCallbackAdaptor != nint.Zero)
            {
                RecorderCallbackAdaptorNativeMethods.RecorderCallbackAdaptor_Destroy(_recorderCallbackAdaptor);
            }
            if (_recorderSettings != nint.Zero)
            {
                RecorderSettingsNativeMethods.RecorderSettings_Destroy(_recorderSettings);
            }

            // Shut GDI+ down last (after all SDK objects that may use it are gone).
            if (_gdiPlusToken != nint.Zero)
            {
                GdiPlusInitNativeMethods.Shutdown(_gdiPlusToken);
            }

            // The object is marked disposed only after every release; finalization is then
            // suppressed because the native handles are already gone.
            _isDisposed = true;
            GC.SuppressFinalize(this);
        }


		/// <summary>
		/// Folder picking goes straight to the browse-for-folder interop and uses none of the
		/// recorder's handles.
		/// </summary>
		public string SelectFolder(nint owner, string startFolder)
		{
			return BrowseForFolderNativeMethods.BrowseForFolder(owner, startFolder);
		}

        /// <summary>
        /// Returns the first camera settings handle, or zero when no camera settings are registered.
        /// </summary>
        private nint FirstCameraSettings()
        {
            // Count-then-fill: the settings report how many camera entries exist, an array of that
            // size is filled, and only the first handle is returned.
            int count = RecorderSettingsNativeMethods.RecorderSettings_GetCameraSettingsCount(_recorderSettings);
            if (count <= 0)
            {
                return nint.Zero;
            }
            var handles = new nint[count];
            RecorderSettingsNativeMethods.RecorderSettings_GetCameraSettings(_recorderSettings, handles, count);
            return handles[0];
        }
    }
}
