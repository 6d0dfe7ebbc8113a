// Stand-in for the native engine's renderer settings that the editor's preview (044's PreviewManager)
// asks for: the back end and GPU name from the engine's configuration, no hardware decoding (this
// stand-in renders nothing), and the resource folders from the program information.
using System.Collections.Generic;
using InteropDependencies.Registry;
using ObsaDex.Luma.CSRenderLib;

namespace Editor
{
    public class Renderer
    {
        private readonly NativeConfigGate _config;
        private readonly ProgramInfoGate _programInfo;

        public Renderer(NativeConfigGate config, ProgramInfoGate programInfo)
        {
            _config = config;
            _programInfo = programInfo;
        }

        /// <summary>
        /// The functions the preview takes, each registered for its own delegate type.
        /// </summary>
        public IEnumerable<object> Functions => new object[]
        {
            new GetCSRenderLibRendererFunction(() => _config.GetNativeConfigIntValue(NativeConfigType.kRendererBackEnd)),
            new GetUseHardwareDecodingFunction(() => false),
            new GetGpuNameFunction(() => _config.GetNativeConfigStringValue(NativeConfigType.kGpuName)),
            new GetClientResourcePathsFunction(() => new ClientResourcePaths
            {
                MediaImagesFolder = _programInfo.GetMediaFolderForImages(),
                KeystrokeInformationDirectory = _programInfo.GetKeystrokesInformationFolder(),
                KeystrokeImagesDirectory = _programInfo.GetKeystrokesCommonImagesFolder(),
                CursorSoundFXFolder = _programInfo.GetCursorSoundFxFolder(),
                DeviceFrameFolders = { _programInfo.GetDeviceFrameFolder(), _programInfo.GetDownloadedDeviceFrameFolder() },
                ColorLUTFolders = { _programInfo.GetCamtasiaAddOnLUTsFolder(), _programInfo.GetLUTsUserFolder() },
                CursorImagesFolder = _programInfo.GetCursorImagesFolder(),
                CursorImagePacksFolder = _programInfo.GetCustomCursorPacksFolder(),
            }),
            new GetLocalizedResourceProviderFunction(() => new LocalizedResourceProvider()),
        };
    }
}
