/*
 * Loads an asset folder's basic-info file into an asset property object. If that file is missing,
 * it rebuilds the file from the asset's project file first. The public retry method recovers, then
 * loads, and after a failed load deletes the file, recovers and loads once more. Files are found
 * through the storage abstraction with a name matcher, and parsing and rebuilding go through the
 * asset library gate. A read failure leads to the retry, while an incompatible file is skipped at
 * once.
 */
using InteropDependencies.AssetLibrary;
using System;
using System.Linq;

namespace WPFCamtasia.Library;

public class LibraryBasicInfoLoader : ILibraryBasicInfoLoader
{
    private readonly IAssetLibraryGate _assetLibraryGate;
    private readonly ILibraryStorage _libraryStorage;
    private readonly SharedManagedTypes.Logging.IErrorLogger _errorLogger;

    public LibraryBasicInfoLoader(IAssetLibraryGate assetLibraryGate, ILibraryStorage libraryStorage, SharedManagedTypes.Logging.IErrorLogger errorLogger)
    {
        _assetLibraryGate = assetLibraryGate ?? throw new ArgumentNullException(nameof(assetLibraryGate));
        _libraryStorage = libraryStorage ?? throw new ArgumentNullException(nameof(libraryStorage));
        _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
    }

    /// <summary>
    /// Returns true only when a load ends in Success. For example, a folder with a corrupt info
    /// file but a valid project fails the first load, has the file deleted and rebuilt, then loads.
    /// Without a project, the second lookup finds no file and the method returns false.
    /// </summary>
    public bool LoadBasicInfoWithRetry(ILibraryAssetBasicProperty assetProperty, string assetFolder)
    {
        // Recovery runs before the first load, so a folder that has a project but no info file
        // gets one rebuilt first.
        RecoverBasicInfo(assetFolder);
        var loadResult = LoadBasicInfo(assetProperty, assetFolder);
        if (loadResult == LoadBasicInfoResult.Failure)
        {
            _errorLogger.LogError(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Failed to read .info.json from folder " + assetFolder +
                ". Trying to delete and recover the file."));
            DeleteBasicInfo(assetFolder);
            RecoverBasicInfo(assetFolder);
            // after recover, try load again
            loadResult = LoadBasicInfo(assetProperty, assetFolder);
            if (loadResult == LoadBasicInfoResult.Failure)
            {
                _errorLogger.LogError(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Could not recover .info.json from folder " + assetFolder +
                    ".  The asset will be skipped."));
                return false;
            }
        }
        // Incompatible can come from the first load or the retry, and it never triggers delete or
        // recovery.
        if (loadResult == LoadBasicInfoResult.Incompatible)
        {
            _errorLogger.LogError(NeverTranslateNS.NeverTranslateClass.NeverTranslate("The .info.json is incompatible with this version. " + assetFolder +
                ".  The asset will be skipped."));
            return false;
        }
        return true;
    }

    /// <summary>
    /// Failure covers both a missing file and an exception while parsing. IsCompatible is checked
    /// only after a load that didn't throw.
    /// </summary>
    private LoadBasicInfoResult LoadBasicInfo(ILibraryAssetBasicProperty assetProperty, string assetFolder)
    {
        var file = GetBasicInfoFile(assetFolder);
        if (string.IsNullOrEmpty(file))
        {
            return LoadBasicInfoResult.Failure;
        }
        try
        {
            _assetLibraryGate.LoadBasicInfoForAsset(file, assetProperty);
        }
        catch (Exception ex)
        {
            _errorLogger.LogError(NeverTranslateNS.NeverTranslateClass.NeverTranslate("An exception was thrown while trying to load " + file));
            _errorLogger.LogException(ex);
            return LoadBasicInfoResult.Failure;
        }

        if (!assetProperty.IsCompatible)
        {
            return LoadBasicInfoResult.Incompatible;
        }

        return LoadBasicInfoResult.Success;
    }

    private void DeleteBasicInfo(string assetFolder)
    {
        var file = GetBasicInfoFile(assetFolder);
        if (!string.IsNullOrEmpty(file))
        {
            _libraryStorage.DeleteFile(file);
        }
    }

    private void RecoverBasicInfo(string assetFolder)
    {
        // Does nothing when a matching file exists, so a corrupt file is replaced only after
        // DeleteBasicInfo removes it.
        if (!HasBasicInfoFile(assetFolder))
        {
            var project = _libraryStorage.AssetProjectFile(assetFolder);
            if (!string.IsNullOrEmpty(project))
            {
                // If the project is present and appears valid, try to rebuild the info.json file.
                _assetLibraryGate.SaveBasicInfoForAsset(project);
            }
        }
    }

    private bool HasBasicInfoFile(string assetFolder)
    {
        return !string.IsNullOrEmpty(GetBasicInfoFile(assetFolder));
    }

    private string GetBasicInfoFile(string assetFolder)
    {
        // When several files match, only the first one returned is loaded or deleted.
        return _libraryStorage.GetFiles(assetFolder, WPFCommonFiles.Library.LibraryDefines.BasicInfoMatcher).FirstOrDefault();
    }
}
