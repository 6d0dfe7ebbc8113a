/*
 * Reads a library's version from inside its zip file. The archive entries are scanned in order: an
 * entry whose name ends in .libpkg is parsed as XML, and one named exactly Packages.json is parsed
 * as JSON, with whichever comes first deciding. A missing file, an archive with neither entry, or
 * a version string that cannot be parsed yields 0.0.
 */
using System;
using System.IO.Compression;
using System.Xml;
using Newtonsoft.Json;
using NeverTranslateNS;
using SystemInterface.IO;
using SystemInterface.IO.Compression;

namespace WPFCamtasia.Library
{
    public class LibraryVersionDetector: ILibraryVersionDetector
    {
        private readonly IFile _file;
        private readonly IZipFile _zipFile;
        /// <summary>
        /// Returned whenever no version is found; it compares below any real version such as 1.0.
        /// </summary>
        private readonly Version _unknownVersion = new Version(0, 0);

        public LibraryVersionDetector(IFile file, IZipFile zipFile)
        {
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _zipFile = zipFile ?? throw new ArgumentNullException(nameof(zipFile));
        }

        public Version GetLibraryVersion(string libraryPath)
        {
            if (!_file.Exists(libraryPath)){
                return _unknownVersion;
            }

            using (var libraryArchive = _zipFile.Open(libraryPath, ZipArchiveMode.Read))
            {
                foreach (var entry in libraryArchive.Entries)
                {
                    if (entry.FullName.EndsWith(".libpkg"))
                    {
                        return GetVersionFromXML(entry);
                    }

                    // FullName includes folder names, so only a Packages.json at the archive root
                    // matches.
                    if (entry.FullName == "Packages.json")
                    {
                        return GetVersionFromJSON(entry);
                    }

                }
            }
            return _unknownVersion;
        }

        private Version GetVersionFromJSON(IZipArchiveEntry entry)
        {
            using (var streamForEntry = entry.Open())
            {
                using (System.IO.StreamReader sr = new System.IO.StreamReader(streamForEntry.StreamInstance))
                {
                    // The JSON is parsed as dynamic, and LibraryVersion is read only when the
                    // parsed document is not null.
                    dynamic packagesJson = JsonConvert.DeserializeObject(sr.ReadToEnd());
                    string version = packagesJson?.LibraryVersion;
                    return GetVersionFromString(version);
                }
            }
        }

        private Version GetVersionFromXML(IZipArchiveEntry entry)
        {
            using (var streamForEntry = entry.Open())
            {
                using (XmlReader reader = XmlReader.Create(streamForEntry.StreamInstance))
                {
                    while (reader.Read())
                    {
                        // Reads nodes until the first one named Asset_Library_Data and takes its
                        // Version attribute. Reaching the end without finding one gives 0.0.
                        if (reader.Name == NeverTranslateClass.NeverTranslate("Asset_Library_Data"))
                        {
                            var version = reader.GetAttribute(NeverTranslateClass.NeverTranslate("Version"));
                            return GetVersionFromString(version);
                        }
                    }
                    return _unknownVersion;
                }
            }
        }

        /// <summary>
        /// Version.TryParse leaves the result null on failure, so null, empty or malformed text
        /// such as "abc" gives 0.0, while "3.1" gives 3.1.
        /// </summary>
        private Version GetVersionFromString(string version)
        {
            Version.TryParse(version, out var libraryVersion);
            return libraryVersion ?? _unknownVersion;
        }
    }
}
