/*
 * Imports device frames or copies their files, each from a sequence of strings. It raises
 * ImportFinished with ImportFinishedEventArgs so subscribers can react when an import ends.
 */
using System;
using System.Collections.Generic;

namespace WPFPropertiesPanel.DeviceFrames
{
    public interface IDeviceFrameImporter
    {
        void ImportDeviceFrames(IEnumerable<string> deviceFrames);
        void CopyDeviceFrameFiles(IEnumerable<string> deviceFrameFiles);
        event EventHandler<ImportFinishedEventArgs> ImportFinished;
    }
}
