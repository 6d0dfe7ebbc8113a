using System;
using System.IO;

using NeverTranslateNS;

namespace WPFSharedFiles.Paths
{
    /// <summary>
    /// The versioned folders of Camtasia Studio, for the parts below WPFCommonFiles; its
    /// CamtasiaPathProvider hands on to this one.
    /// </summary>
    public static class CamtasiaPathProvider
    {
        /// <summary>
        /// Returns path of the versioned local app data folder of Camtasia Studio.
        /// </summary>
        public static string LocalAppData { get; } = VersionedFolder(Environment.SpecialFolder.LocalApplicationData);

        /// <summary>
        /// Returns path of the versioned folder of Camtasia Studio shared by all users.
        /// </summary>
        public static string ProgramData { get; } = VersionedFolder(Environment.SpecialFolder.CommonApplicationData);

        private static string VersionedFolder(Environment.SpecialFolder root) => Path.Combine(
                Environment.GetFolderPath(root),
                "ObsaDex",
                "Camtasia Studio",
                NeverTranslateClass.NeverTranslate("22.0"));
    }
}
