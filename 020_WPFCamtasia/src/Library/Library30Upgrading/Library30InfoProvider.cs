/*
 * Reads a .libpkg XML file into one Asset30Info per Asset_Object element. The text is escaped
 * before parsing, and each object's child elements are read as strings. From those it derives a
 * creation date, with the current time as fallback, a duration at 30 frames per second, and a size
 * in bytes. A linked flag is set from the copied/linked text. The pixel size comes from the
 * dimensions service, which is given the .assetproj path rebuilt relative to the .libpkg's own
 * directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using InteropDependencies.AssetLibrary;
using JetBrains.Annotations;
using NeverTranslateNS;
using SharedManagedTypes;
using SystemInterface;
using SystemInterface.IO;
using TimeHelper = WPFCommonFiles.Helpers.TimeHelper;

namespace WPFCamtasia.Library.Library30Upgrading
{
    public class Library30InfoProvider : ILibrary30InfoProvider
    {
        /// <summary>
        /// Edit rate handed to the duration conversion, so duration strings are read as 30 units
        /// per second.
        /// </summary>
        private const double _assetEditRate = 30.0;
        private readonly IFile _file;
        private readonly IDateTime _dateTime;
        private readonly ILibrary30AssetDimensions _library30AssetDimensions;


        public Library30InfoProvider(IFile file, IDateTime dateTime, ILibrary30AssetDimensions library30AssetDimensions)
        {
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _dateTime = dateTime ?? throw new ArgumentNullException(nameof(dateTime));
            _library30AssetDimensions = library30AssetDimensions ?? throw new ArgumentNullException(nameof(library30AssetDimensions));
        }
        public IEnumerable<Asset30Info> ReadLibPkgFile(string libPkgPath)
        {
            var libPkgString = _file.ReadAllText(libPkgPath);
            // Escaping first lets text that XDocument.Parse would otherwise reject be parsed.
            var modifiedLibPkgString = XMLStringEscaper.ReplaceWithXMLEscapeCodes(libPkgString);
            var document = XDocument.Parse(modifiedLibPkgString);

            var assetElements = document.Element(NeverTranslateClass.NeverTranslate("Asset_Library_Data")).Element(NeverTranslateClass.NeverTranslate("Asset_Object_Array"));
            var assetInformation = new List<Asset30Info>();
            foreach (var assetObject in assetElements.Elements(NeverTranslateClass.NeverTranslate("Asset_Object")))
            {
                // Each of these elements must be present, because .Value on a missing element
                // throws and stops the whole read.
                var assetType = assetObject.Element(NeverTranslateClass.NeverTranslate("AssetType")).Value;
                var assetDescription = assetObject.Element(NeverTranslateClass.NeverTranslate("AssetDescription")).Value;
                var assetFullPathFileName = assetObject.Element(NeverTranslateClass.NeverTranslate("AssetFullPathFileName")).Value;
                var assetDuration = assetObject.Element(NeverTranslateClass.NeverTranslate("AssetDuration")).Value;
                var assetCreator = assetObject.Element(NeverTranslateClass.NeverTranslate("AssetCreator")).Value;
                var assetCopiedLinked = assetObject.Element(NeverTranslateClass.NeverTranslate("AssetCopiedLinked")).Value;
                var assetSize = assetObject.Element(NeverTranslateClass.NeverTranslate("AssetSize")).Value;
                var assetDimensions = assetObject.Element(NeverTranslateClass.NeverTranslate("AssetDimensions")).Value;
                var assetCreationDate = assetObject.Element(NeverTranslateClass.NeverTranslate("AssetCreationDate")).Value;

                // Now is read once per asset and serves as both the fallback creation date and the
                // last-modified time.
                var defaultFallbackDate = _dateTime.Now;
                var creationDate = _dateTime.TryParse(assetCreationDate, out var creationDateParsed) ? creationDateParsed : defaultFallbackDate;

                var duration = TimeHelper.DurationStringToTimespan(assetDuration, _assetEditRate);
                var assetProjPath = GetAssetProjPathForLibPkg(assetFullPathFileName, libPkgPath);

                var assetDimension = _library30AssetDimensions.GetAssetDimensions(assetDimensions, assetProjPath);

                // A non-numeric size throws and aborts the read of every asset.
                var assetSizeLong = long.Parse(assetSize);

                // Any value containing "Linked", with that exact case, marks the asset as linked.
                var isLinkedAsset = assetCopiedLinked.Contains(NeverTranslateClass.NeverTranslate("Linked"));

                var info = new Asset30Info(assetType, assetDescription, assetFullPathFileName, duration, assetCreator,
                                           isLinkedAsset, assetSizeLong, assetDimension, creationDate.DateTimeInstance, defaultFallbackDate.DateTimeInstance);
                assetInformation.Add(info);
            }
            return assetInformation;
        }

        private string GetAssetProjPathForLibPkg([CanBeNull] string assetProjPathFromXml, [NotNull] string libPkgPath)
        {
            var directoryOfLibPkg = Path.GetDirectoryName(libPkgPath);

            // The last occurrence of "Library 3.0" marks where the path relative to the library
            // starts.
            var assetProjIndex = assetProjPathFromXml.LastIndexOf("Library 3.0");
            if(assetProjIndex < 0)
            {
                return string.Empty;
            }

            // The +1 skips the separator after the marker; e.g. "D:\Data\Library
            // 3.0\Intro\intro.assetproj" with .libpkg "E:\Backup\lib.libpkg" gives
            // "E:\Backup\Intro\intro.assetproj".
            var startIndex = assetProjIndex + "Library 3.0".Length + 1;
            var assetProjPathFromXmlLength = assetProjPathFromXml.Length - startIndex;

            var lastDirAndFile = assetProjPathFromXml.Substring(startIndex, assetProjPathFromXmlLength);

            var assetProjPath = Path.Combine(directoryOfLibPkg, lastDirAndFile);

            // An empty result, whether from a missing marker or a missing file, makes the
            // dimensions lookup skip the project file.
            if(!_file.Exists(assetProjPath))
            {
                return string.Empty;
            }
            return assetProjPath;
        }
    }
}
