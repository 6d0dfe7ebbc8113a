/*
 * Builds and caches the RenderOptions and VST library that ProjectProducer hands to its exporters.
 * The first CurrentRenderOptions call fills the options with resource folder paths and localized
 * text once. Every call then refreshes the renderer back end and GPU name from native config on
 * that same cached object, so all callers share and mutate one instance. The VST library is
 * likewise created once, on first request, from the VST folder. Dispose releases whichever of the
 * two cached objects were created.
 */
using InteropDependencies.ApplicationInfo;
using InteropDependencies.Registry;
using System;
using System.Collections.Generic;
using System.Windows.Interop;
using ObsaDex.Luma;

namespace WPFCommonFiles.Production
{
    public class RenderOptionsProvider : IRenderOptionsProvider, IDisposable
    {
        private readonly INativeConfigGate _nativeConfigGate;
        private readonly IProgramInfoGate _programInfoGate;
        private RenderOptions? _renderOptions;
        private SimpleVSTLibrary? _vstLibrary;

        public RenderOptionsProvider(INativeConfigGate nativeConfigGate,
                                     IProgramInfoGate programInfoGate)
        {
            _nativeConfigGate = nativeConfigGate ?? throw new ArgumentNullException(nameof(nativeConfigGate));
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
        }

        public RenderOptions CurrentRenderOptions()
        {
            // On first use InitializeRenderOptions builds the object. It also assigns the field
            // itself, so the ??= stores the same reference it already holds.
            _renderOptions ??= InitializeRenderOptions();

            // The stored integer is cast directly to RendererBackEnd without a range check.
            var renderMode = (RendererBackEnd)_nativeConfigGate.GetNativeConfigIntValue(NativeConfigType.kRendererBackEnd);
            var gpuName = _nativeConfigGate.GetNativeConfigStringValue(NativeConfigType.kGpuName);

            // These two values are overwritten on every call, so native config changes made
            // between productions take effect without rebuilding the resource paths.
            _renderOptions.RendererBackEnd = renderMode;
            _renderOptions.GpuName = gpuName;

            return _renderOptions;
        }

        private RenderOptions InitializeRenderOptions()
        {
            _renderOptions = new RenderOptions();

            var resoucePaths = new ClientResourcePaths();
            // Missing folders reported by the program info gate become empty strings rather than
            // nulls before they reach the native setters.
            resoucePaths.SetMediaImagesFolder(_programInfoGate.GetMediaFolderForImages() ?? string.Empty);
            resoucePaths.SetKeystrokeInformationDirectory(_programInfoGate.GetKeystrokesInformationFolder() ?? string.Empty);
            resoucePaths.SetKeystrokeImagesDirectory(_programInfoGate.GetKeystrokesCommonImagesFolder() ?? string.Empty);
            resoucePaths.SetCursorSoundFXFolder(_programInfoGate.GetCursorSoundFxFolder() ?? string.Empty);

            var deviceFrameFolders = new List<string>();
            // Device frame folders are listed with the built-in folder first and the downloaded
            // folder second. The LUT list below likewise puts the add-on folder before the user
            // folder.
            deviceFrameFolders.Add(_programInfoGate.GetDeviceFrameFolder() ?? string.Empty);
            deviceFrameFolders.Add(_programInfoGate.GetDownloadedDeviceFrameFolder() ?? string.Empty);
            resoucePaths.SetDeviceFrameFolders(new String_Vector(deviceFrameFolders));

            var colorLutFolders = new List<string>();
            colorLutFolders.Add(_programInfoGate.GetCamtasiaAddOnLUTsFolder() ?? string.Empty);
            colorLutFolders.Add(_programInfoGate.GetLUTsUserFolder() ?? string.Empty);
            resoucePaths.SetColorLUTFolders(new String_Vector(colorLutFolders));

            // Cursor resource paths
            resoucePaths.SetCursorImagesFolder(_programInfoGate.GetCursorImagesFolder() ?? string.Empty);
            resoucePaths.SetCursorImagePacksFolder(_programInfoGate.GetCustomCursorPacksFolder() ?? string.Empty);

            _renderOptions.SetClientResourcePaths(resoucePaths);

            // Localized resources
            var localizedResourceProvider = new LocalizedResourceProvider();
            localizedResourceProvider.SetLocalizedPlaceholderMediaSubText(
                WPFElementsRes.Properties.Resources.IDS_Placeholder_SubText);
            _renderOptions.SetLocalizedResourceProvider(localizedResourceProvider);

            return _renderOptions;
        }

        public SimpleVSTLibrary GetSimpleVSTLibrary()
        {
            if (_vstLibrary == null)
            {
                // The library is created only on the first call. Later calls return the same
                // instance until Dispose releases it.
                var vstFolder = _programInfoGate.GetVSTFolder();

                _vstLibrary = new SimpleVSTLibrary(vstFolder);
            }
            return _vstLibrary;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null-conditional calls skip objects that were never requested.
                _renderOptions?.Dispose();
                _vstLibrary?.Dispose();
            }
        }
    }
}
