/*
 * Reads a library package's version from inside its zip archive without extracting it.
 * GetLibraryVersion scans the entries in order and stops at the first .libpkg entry or the first
 * entry named exactly Packages.json. A .libpkg entry is read as XML for the Version attribute of
 * an Asset_Library_Data element. Packages.json is read as JSON for its LibraryVersion value. Any
 * path that finds no usable version returns the shared 0.0 value.
 */
using SystemInterface.IO;
using SystemInterface.IO.Compression;
using System;
using System.IO;
using System.IO.Compression;
using System.Xml;
using NeverTranslateNS;
using Newtonsoft.Json;

namespace WPFCommonFiles.Libzip
{
    public class LibraryVersionDetector : ILibraryVersionDetector
    {
        private readonly IFile _file;
        private readonly IZipFile _zipFile;
        /// <summary>
        /// Sentinel returned for a missing file, an archive with no recognized entry, or unparsable
        /// version text; it compares below any version greater than 0.0.
        /// </summary>
        private readonly Version _unknownVersion = new Version(0, 0);

        public LibraryVersionDetector(IFile file,
                                      IZipFile zipFile)
        {
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _zipFile = zipFile ?? throw new ArgumentNullException(nameof(zipFile));
        }

        public Version GetLibraryVersion(string libraryPath)
        {
            // A missing file yields 0.0 instead of an exception from opening the archive.
            if (!_file.Exists(libraryPath))
            {
                return _unknownVersion;
            }

            using var zip = _zipFile.Open(libraryPath, ZipArchiveMode.Read);
            // Whichever recognized entry comes first decides the result; later entries are never
            // read.
            foreach (var entry in zip.Entries)
            {
                const string libpkgExtension = ".libpkg";
                // EndsWith(string) is case-sensitive, so an entry ending in ".LIBPKG" does not
                // match.
                if (entry.FullName.EndsWith(libpkgExtension))
                {
                    return GetVersionFromXML(entry);
                }

                const string dotZipAsPackagesJSON = "Packages.json";
                // FullName includes the folder path, so only a Packages.json at the archive root
                // matches; for example, "data/Packages.json" is skipped.
                if (entry.FullName == dotZipAsPackagesJSON)
                {
                    return GetVersionFromJSON(entry);
                }
            }

            return _unknownVersion;
        }

        private Version GetVersionFromJSON(IZipArchiveEntry entry)
        {
            using IStream stream = entry.Open();
            using var sr = new StreamReader(stream.StreamInstance);
            dynamic content = JsonConvert.DeserializeObject(sr.ReadToEnd());

            // The null-conditional keeps a JSON document of literal null from throwing, and a
            // missing LibraryVersion property reads as null, which then becomes 0.0.
            string version = content?.LibraryVersion;
            return GetVersionFromString(version);
        }

        private Version GetVersionFromXML(IZipArchiveEntry entry)
        {
            using IStream stream = entry.Open();
            using XmlReader reader = XmlReader.Create(stream.StreamInstance);

            // Reads nodes until the first node named Asset_Library_Data; its Version attribute
            // decides the result, and an absent attribute gives null and so 0.0.
            while (reader.Read())
            {
                const string
                    libraryData =
                        "Asset_Library_Data"; // NeverTranslate, What we show to users does not impact what we send down to server
                const string libraryVersion = "Version";
                if (reader.Name == libraryData.NeverTranslate())
                {
                    string version = reader.GetAttribute(libraryVersion.NeverTranslate());
                    return GetVersionFromString(version);
                }
            }

            return _unknownVersion;
        }

        private Version GetVersionFromString(string version)
        {
            // TryParse needs two to four numeric parts: "3.1.2" parses, while "3", an empty string
            // or null fall back to 0.0.
            return Version.TryParse(version, out var t) ? t : _unknownVersion;
        }
    }
}
