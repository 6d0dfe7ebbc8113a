/*
 * Gives the device frame path as a DeviceFrames subfolder of the local app data path from the
 * program info gate, combined anew on each read of FilePath.
 */
using System;
using System.IO;
using InteropDependencies.ApplicationInfo;

namespace WPFPropertiesPanel.DeviceFrames
{
    public class DeviceFramePathProvider : IDeviceFramePathProvider
    {
        private readonly IProgramInfoGate _programInfoGate;

        public DeviceFramePathProvider(IProgramInfoGate programInfoGate)
        {
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
        }

        public string FilePath => Path.Combine(_programInfoGate.GetSelnozoLocalAppDataPath(), "DeviceFrames");
    }
}
