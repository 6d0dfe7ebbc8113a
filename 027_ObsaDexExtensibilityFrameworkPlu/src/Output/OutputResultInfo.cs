using System;
using System.Collections.Generic;

namespace ObsaDex.ExtensibilityFramework.Plugins.Output
{
    /// <summary>
    /// How an output ended, with the message shown for an error, where the output went and what
    /// opens it.
    /// </summary>
    public struct OutputResultInfo
    {
        public OutputResult Result { get; set; }

        public string Message { get; set; }

        public Action OpenOutputDestinationAction { get; set; }

        public IEnumerable<string> OutputLocations { get; set; }
    }
}
