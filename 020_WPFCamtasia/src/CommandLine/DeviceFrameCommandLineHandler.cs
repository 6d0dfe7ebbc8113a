/*
 * Imports a device-frame file named on the command line, passing it to the importer as a one-item
 * list. It claims any file whose extension is .tscdf in any letter case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WPFCommonFiles.CommandLine;
using WPFPropertiesPanel.DeviceFrames;

namespace WPFCamtasia.CommandLine
{
    public class DeviceFrameCommandLineHandler : ICommandLineHandler
    {
        private readonly IDeviceFrameImporter _deviceFrameImporter;

        public DeviceFrameCommandLineHandler(IDeviceFrameImporter deviceFrameImporter)
        {
            _deviceFrameImporter = deviceFrameImporter ?? throw new ArgumentNullException(nameof(deviceFrameImporter));
        }

        public bool ShouldBringWindowToFront => true;

        public bool CanHandleCommandLine(CommandLineArgs args)
        {
            // Extension test only; the action flags are not looked at.
            return Path.GetExtension(args.FileName).ToLower() == ".tscdf";
        }

        public void HandleCommandLine(CommandLineArgs args)
        {
            _deviceFrameImporter.ImportDeviceFrames(new List<string> { args.FileName });
        }
    }
}
