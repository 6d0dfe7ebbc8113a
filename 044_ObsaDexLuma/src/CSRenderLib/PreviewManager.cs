/*
 * Wraps one native CSRenderLib preview service behind a managed class. Each Init method destroys
 * any current service, then gathers renderer type, hardware-decoding flag, GPU name, resource
 * paths and placeholder text from the injected supplier functions, creates one kind of service and
 * registers three callbacks. The native handle in _previewService is the only state the methods
 * share. A zero handle means there is no service, and Play, Pause, SeekToTime and
 * GetDurationInSeconds then do nothing or return defaults. Native callbacks come back through
 * stored delegates and are raised again as .NET events.
 */
namespace ObsaDex.Luma.CSRenderLib
{
    /// <summary>
    /// Represents a method that returns the type of renderer to use.
    /// </summary>
    /// <returns>
    /// The integer value indicating the renderer type.
    /// </returns>
    public delegate int GetCSRenderLibRendererFunction();

    /// <summary>
    /// Represents a delegate for retrieving the paths of client resources.
    /// </summary>
    /// <returns>
    /// The paths of client resources.
    /// </returns>
    public delegate ClientResourcePaths GetClientResourcePathsFunction();

    /// <summary>
    /// Represents a method that retrieves the name of the GPU.
    /// </summary>
    /// <returns>
    /// The name of the GPU.
    /// </returns>
    public delegate string GetGpuNameFunction();

    /// <summary>
    /// Represents a delegate that retrieves a localized resource provider.
    /// </summary>
    /// <returns>
    /// A localized resource provider.
    /// </returns>
    public delegate LocalizedResourceProvider GetLocalizedResourceProviderFunction();

    /// <summary>
    /// Represents a delegate that retrieves a boolean value indicating whether hardware decoding should be used.
    /// </summary>
    /// <returns>
    /// A boolean value indicating whether hardware decoding should be used.
    /// </returns>
    public delegate bool GetUseHardwareDecodingFunction();

    /// <summary>
    /// Holds at most one native service at a time; each successful Init replaces the previous one.
    /// </summary>
    public class PreviewManager : ObsaDex.Luma.CSRenderLib.Interfaces.IPreviewManager, IDisposable
    {
        /// <summary>
        /// The supplier functions are called again on every Init, so changed settings take effect
        /// at the next service creation without rebuilding the manager.
        /// </summary>
        private readonly GetCSRenderLibRendererFunction _rendererTypeFunction;
        private readonly GetUseHardwareDecodingFunction _useHardwareDecodingFunction;
        private readonly GetGpuNameFunction _gpuNameFunction;
        private readonly GetClientResourcePathsFunction _clientResourcePathsFunction;
        private readonly GetLocalizedResourceProviderFunction _localizedResourceProviderFunction;
        /// <summary>
        /// Keeping the callback delegates in fields stops the garbage collector from collecting
        /// them while native code still holds the function pointers made from them.
        /// </summary>
        private readonly PreviewServiceNativeMethods.ReceivedVideoFrameCallback _receivedVideoFrameCallback;
        private readonly PreviewServiceNativeMethods.ReceivedSharedPlayHeadDataUpdateCallback _receivedSharedPlayHeadDataCallback;
        private readonly PreviewServiceNativeMethods.ReceivedSharedPlayStateUpdateCallback _receivedSharedPlayStateCallback;
        /// <summary>
        /// Native service handle; zero means none exists, and every public method checks this
        /// before calling native code.
        /// </summary>
        private nint _previewService;
        private bool _disposed;

        public PreviewManager(
            GetCSRenderLibRendererFunction rendererTypeFunction,
            GetUseHardwareDecodingFunction useHardwareDecodingFunction,
            GetGpuNameFunction gpuNameFunction,
            GetClientResourcePathsFunction clientResourcePathsFunction,
            GetLocalizedResourceProviderFunction localizedResourceProviderFunction)
        {
            // All five suppliers are required; a null one fails construction at once rather than
            // at the first Init.
            _rendererTypeFunction = rendererTypeFunction ?? throw new ArgumentNullException(nameof(rendererTypeFunction));
            _useHardwareDecodingFunction = useHardwareDecodingFunction ?? throw new ArgumentNullException(nameof(useHardwareDecodingFunction));
            _gpuNameFunction = gpuNameFunction ?? throw new ArgumentNullException(nameof(gpuNameFunction));
            _clientResourcePathsFunction = clientResourcePathsFunction ?? throw new ArgumentNullException(nameof(clientResourcePathsFunction));
            _localizedResourceProviderFunction = localizedResourceProviderFunction ?? throw new ArgumentNullException(nameof(localizedResourceProviderFunction));

            // Created once per instance, so the same delegate objects are handed to every service
            // this manager creates.
            _receivedVideoFrameCallback = OnReceivedVideoFrameMessage;
            _receivedSharedPlayHeadDataCallback = OnReceivedSharedPlayHeadDataMessage;
            _receivedSharedPlayStateCallback = OnReceivedSharedPlayStateMessage;
        }

        public event EventHandler<EventArguments.ReceivedVideoFrameEventArgs>? ReceivedVideoFrameMessage;   

        public event EventHandler<EventArguments.ReceivedSharedPlayHeadDataUpdateEventArgs>? ReceivedSharedPlayHeadDataMessage;

        public event EventHandler<EventArguments.ReceivedSharedPlayStateUpdateEventArgs>? ReceivedSharedPlayStateMessage;

        public bool InitServiceWithFileName(string srcMediaOrProjectName, double frameRate, int maxPreviewSize)
        {
            // Destroys any existing service first so its handle is not overwritten and lost.
            Stop();

            // The using declaration disposes the marshaller when the method returns, which is
            // after the native create call has used its struct.
            using var marshaller = new NativeClientResourcePathsMarshaller(_clientResourcePathsFunction());
            // A null provider or a null text both fall back to an empty string, so native code
            // always receives a string.
            var localizedPlaceholderMediaSubText = _localizedResourceProviderFunction()?.LocalizedPlaceholderMediaSubText ?? string.Empty;
            var nativeClientResourcePaths = marshaller.NativeClientResourcePaths;
            // A plain media or project preview passes true for shouldPreviewWithEndFrame and false
            // for isThumbnailPreview.
            _previewService = PreviewServiceNativeMethods.CSRenderLib_CreatePreviewService(
                srcMediaOrProjectName,
                frameRate,
                maxPreviewSize,
                _rendererTypeFunction(),
                _useHardwareDecodingFunction(),
                _gpuNameFunction(),
                ref nativeClientResourcePaths,
                localizedPlaceholderMediaSubText,
                true,
                false);

            // Returns false and leaves the handle at zero when native creation failed.
            return FinishCreatePreviewService();
        }

        public bool InitServiceWithTransitionName(string transitionName, string leftMediaFileName, string rightMediaFileName, float previewWidth, float previewHeight)
        {
            Stop();

            using var marshaller = new NativeClientResourcePathsMarshaller(_clientResourcePathsFunction());
            var localizedPlaceholderMediaSubText = _localizedResourceProviderFunction()?.LocalizedPlaceholderMediaSubText ?? string.Empty;
            var nativeClientResourcePaths = marshaller.NativeClientResourcePaths;
            // Transition previews pass true for both shouldPreviewWithEndFrame and
            // isThumbnailPreview and take an explicit width and height instead of a frame rate.
            _previewService = PreviewServiceNativeMethods.CSRenderLib_CreateTransitionPreviewService(
                transitionName,
                leftMediaFileName,
                rightMediaFileName,
                previewWidth,
                previewHeight,
                _rendererTypeFunction(),
                _useHardwareDecodingFunction(),
                _gpuNameFunction(),
                ref nativeClientResourcePaths,
                localizedPlaceholderMediaSubText,
                true,
                true);

            return FinishCreatePreviewService();
        }

        public bool InitServiceWithEffectAndBaseProject(string baseProjectPath, string effectPath)
        {
            Stop();

            using var marshaller = new NativeClientResourcePathsMarshaller(_clientResourcePathsFunction());
            var localizedPlaceholderMediaSubText = _localizedResourceProviderFunction()?.LocalizedPlaceholderMediaSubText ?? string.Empty;            
            var nativeClientResourcePaths = marshaller.NativeClientResourcePaths;
            // Effect previews pass false for shouldPreviewWithEndFrame and true for
            // isThumbnailPreview.
            _previewService = PreviewServiceNativeMethods.CSRenderLib_CreateEffectPreviewService(
                baseProjectPath,
                effectPath,
                _rendererTypeFunction(),
                _useHardwareDecodingFunction(),
                _gpuNameFunction(),
                ref nativeClientResourcePaths,
                localizedPlaceholderMediaSubText,
                false,
                true);

            return FinishCreatePreviewService();
        }

        public bool InitServiceWithDynamicCaptionAndBaseProject(string baseProjectPath, string dynamicCaptionPath)
        {
            Stop();

            using var marshaller = new NativeClientResourcePathsMarshaller(_clientResourcePathsFunction());
            var localizedPlaceholderMediaSubText = _localizedResourceProviderFunction()?.LocalizedPlaceholderMediaSubText ?? string.Empty;            
            var nativeClientResourcePaths = marshaller.NativeClientResourcePaths;
            // Uses the same flag pair as effect previews: no end frame, thumbnail preview.
            _previewService = PreviewServiceNativeMethods.CSRenderLib_CreateDynamicCaptionPreviewService(
                baseProjectPath,
                dynamicCaptionPath,
                _rendererTypeFunction(),
                _useHardwareDecodingFunction(),
                _gpuNameFunction(),
                ref nativeClientResourcePaths,
                localizedPlaceholderMediaSubText,
                false,
                true);

            return FinishCreatePreviewService();
        }
        
        public void Stop()
        {
            // Safe to call repeatedly; with no service it returns without touching native code.
            if (_previewService == IntPtr.Zero)
            {
                return;
            }

            PreviewServiceNativeMethods.CSRenderLib_DestroyPreviewService(_previewService);
            // Resetting to zero makes every later call see that no service exists and stops a
            // second destroy of the same handle.
            _previewService = IntPtr.Zero;
        }

        public void Play()
        {
            if (_previewService != IntPtr.Zero)
            {
                PreviewServiceNativeMethods.CSRenderLib_PreviewServicePlay(_previewService);
            }
        }

        public void Pause()
        {
            if (_previewService != IntPtr.Zero)
            {
                // Passes false for waitForCompletion, so this call does not ask the native side to
                // wait for the pause to finish.
                PreviewServiceNativeMethods.CSRenderLib_PreviewServicePause(_previewService, false);
            }
        }

        public bool IsRunning()
        {
            // The short-circuit skips the native call when there is no handle and returns false.
            return _previewService != IntPtr.Zero && PreviewServiceNativeMethods.CSRenderLib_PreviewServiceIsPlaying(_previewService);
        }        

        public bool SeekToTime(double seekTimeInSeconds)
        {
            if (_previewService != IntPtr.Zero)
            {
                // Seconds are converted to timeline units by multiplying by the edit rate and
                // truncating. For example, 2.5 s at an edit rate of 600 gives 1500.
                var timebaseTimescale = PreviewServiceNativeMethods.CSRenderLib_PreviewServiceEditRate(_previewService);
                PreviewServiceNativeMethods.CSRenderLib_PreviewServiceSeekTo(_previewService, (long)(seekTimeInSeconds * timebaseTimescale));
            }

            // Returns true whether or not a service exists; nothing in this method reports a
            // failed seek.
            return true;
        }

        public double GetDurationInSeconds()
        {
            if (_previewService == IntPtr.Zero)
            {
                return 0;
            }

            var timebaseTimescale = PreviewServiceNativeMethods.CSRenderLib_PreviewServiceEditRate(_previewService);
            // A zero edit rate would make the division below give infinity or NaN, so zero seconds
            // is returned instead.
            if (timebaseTimescale == 0)
            {
                return 0;
            }

            // Divides the long timeline duration by the double edit rate, so the result keeps
            // fractions. For example, 1800 units at 30 per second gives 60.0 seconds.
            return PreviewServiceNativeMethods.CSRenderLib_PreviewServiceTimelineDuration(_previewService) / timebaseTimescale;
        }

        /// <summary>
        /// Registers callbacks only for a non-zero handle. The argument order is frame, play state,
        /// playhead, matching the native signature.
        /// </summary>
        private bool FinishCreatePreviewService()
        {
            if (_previewService == IntPtr.Zero)
            {
                return false;
            }

            PreviewServiceNativeMethods.CSRenderLib_PreviewServiceSetCallbacks(
                _previewService,
                _receivedVideoFrameCallback,
                _receivedSharedPlayStateCallback,
                _receivedSharedPlayHeadDataCallback);

            return true;
        }

        /// <summary>
        /// Called from native code through _receivedVideoFrameCallback. The handle is turned into a
        /// managed bitmap by NativeBitmapHelper, and the time is passed on unchanged in native
        /// units.
        /// </summary>
        private void OnReceivedVideoFrameMessage(nint bitmapHandle, long time)
        {
            var args = new EventArguments.ReceivedVideoFrameEventArgs
            {
                VideoFrame = NativeBitmapHelper.FromNativeBitmap(bitmapHandle),                
                Time = time
            };

            ReceivedVideoFrameMessage?.Invoke(this, args);
        }

        /// <summary>
        /// Passes the native playhead time through unchanged; no conversion to seconds is done.
        /// </summary>
        private void OnReceivedSharedPlayHeadDataMessage(long time)
        {
            var args = new EventArguments.ReceivedSharedPlayHeadDataUpdateEventArgs
            {
                PlayheadTime = time
            };

            ReceivedSharedPlayHeadDataMessage?.Invoke(this, args);
        }

        /// <summary>
        /// The native callback carries no data, so subscribers get empty arguments and must query
        /// state themselves.
        /// </summary>
        private void OnReceivedSharedPlayStateMessage()
        {
            var args = new EventArguments.ReceivedSharedPlayStateUpdateEventArgs();

            ReceivedSharedPlayStateMessage?.Invoke(this, args);
        }

        public void Dispose()
        {
            Dispose(true);
            // After an explicit dispose the finalizer is not needed, because the handle has
            // already been destroyed.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls do nothing after the first.
            if (_disposed)
            {
                return;
            }

            // Runs for both disposing and finalizer paths, since the native service is unmanaged
            // and must be released either way.
            Stop();
            _disposed = true;
        }

        /// <summary>
        /// Backstop for callers who never dispose; it still destroys the native service when the
        /// object is finalized.
        /// </summary>
        ~PreviewManager()
        {
            Dispose(false);
        }
    }
}
