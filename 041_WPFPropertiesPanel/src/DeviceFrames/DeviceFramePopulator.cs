/*
 * Builds the list of device frames to offer by scanning the default and the downloaded device
 * frame folders for mp4 files. Each file the properties panel accepts becomes a
 * DeviceFrameViewModel. Its display name is looked up for the current UI culture, and frames from
 * the default folder are flagged as defaults. The folder paths are captured once at construction,
 * while the scan runs anew on each PopulateDeviceFrames call.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using InteropDependencies.ApplicationInfo;
using InteropDependencies.PropertiesPanel;
using SystemInterface.IO;
using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;

namespace WPFPropertiesPanel.DeviceFrames
{
    public class DeviceFramePopulator : IDeviceFramePopulator
    {
        public DeviceFramePopulator(IDirectory directory, IPropertiesPanel propertiesPanel, IProgramInfoGate programInfoGate)
        {
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));

            BuildDeviceFrameValidDirectoriesArray();
        }

        private void BuildDeviceFrameValidDirectoriesArray()
        {
            // The default folder is listed first, so default frames come before downloaded ones in
            // the result.
            _deviceFrameDirectories = new List<string>(2)  // _deviceFrameDirectories has 2 directory paths.
            {
                _programInfoGate.GetDeviceFrameFolder(),
                _programInfoGate.GetDownloadedDeviceFrameFolder()
            };
        }

        public List<DeviceFrameViewModel> PopulateDeviceFrames()
        {
            var deviceFrames = new List<DeviceFrameViewModel>();
            foreach (var deviceFrameDirectory in _deviceFrameDirectories)
            {
                // A folder that does not exist is skipped, so the result can be empty without an
                // error.
                if (_directory.Exists(deviceFrameDirectory))
                {
                    deviceFrames.AddRange(Populate(deviceFrameDirectory));
                }
            }

            return deviceFrames;
        }

        private List<DeviceFrameViewModel> Populate(string deviceFrameDirectory)
        {
            var deviceFrames = new List<DeviceFrameViewModel>();
            // The default flag relies on exact string equality with the default folder path,
            // queried again for each scanned folder.
            var isDefaultDeviceFramesDirectory = deviceFrameDirectory == _programInfoGate.GetDeviceFrameFolder();

            foreach (var deviceFrame in _directory.GetFiles(deviceFrameDirectory, mp4FileExtension))
            {
                // Files the properties panel rejects are left out of the list entirely.
                if (!_propertiesPanel.IsDeviceFrameFilePathValid(deviceFrame))
                {
                    continue;
                }

                string deviceFrameDisplayName = GetDeviceFrameNameForCurrentCulture(deviceFrame);
                var deviceFrameViewModel = new DeviceFrameViewModel
                {
                    Name = deviceFrameDisplayName,
                    Source = deviceFrame,
                    IsDefaultDeviceFrame = isDefaultDeviceFramesDirectory
                };

                deviceFrames.Add(deviceFrameViewModel);
            }

            return deviceFrames;
        }

        private string GetDeviceFrameNameForCurrentCulture(string deviceFramePathOnDisk)
        {
            string currentUiCulture = Thread.CurrentThread.CurrentUICulture.Name;
            // A culture missing from the mapping leaves localizationLanguage null. The frame's
            // Name then becomes an empty string, and the properties panel is not asked for a
            // display name.
            SupportedDeviceFrameLanguages.CulturePrefixToMetadataPrefixDictionary.TryGetValue(currentUiCulture, out string localizationLanguage);
            if (string.IsNullOrEmpty(localizationLanguage))
            {
                return string.Empty;
            }

            return _propertiesPanel.GetDeviceFrameDisplayName(localizationLanguage, deviceFramePathOnDisk);
        }

        private const string mp4FileExtension = "*.mp4";

        private readonly IDirectory _directory;
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IProgramInfoGate _programInfoGate;
        /// <summary>
        /// Filled once by the constructor and only read afterwards.
        /// </summary>
        private List<string> _deviceFrameDirectories;
    }
}
