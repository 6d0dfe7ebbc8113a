using System;
using System.IO;

using NeverTranslateNS;

namespace WPFCommonFiles
{
    /// <summary>
    /// Provides paths associated with the Camtasia Studio.
    /// </summary>
    public static class CamtasiaPathProvider
    {
        /// <summary>
        /// Returns path of the versioned local app data folder of Camtasia Studio.
        /// </summary>
        public static string LocalAppData { get; } = WPFSharedFiles.Paths.CamtasiaPathProvider.LocalAppData;
    }
}
