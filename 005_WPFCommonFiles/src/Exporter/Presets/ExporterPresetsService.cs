/*
 * Keeps the in-memory lists of default and user presets. User presets mirror JSON files in a
 * user-preset folder under local application data, one file per preset, named after its display
 * name. InitializeExistingPresets fills both lists. Each user file then passes through a version
 * check, a load and a validity check before it is added, and its display name is taken from the
 * file name. A separate last-used settings file is also kept, and when its settings are invalid
 * they are repaired rather than the file being rejected.
 */
using SharedManagedTypes.IOHelpers;
using SystemInterface.IO;
using WPFCommonFiles.FileAccessor;
using SharedManagedTypes.Logging;
using WPFSharedFiles.Paths;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WPFSharedFiles;
using NeverTranslateNS;

namespace WPFCommonFiles.Exporter.Presets
{
    public class ExporterPresetsService : IExporterPresetsService
    {
        /// <summary>
        /// User presets are identified by display name. Saving and reloading replace any entry that
        /// has the same name.
        /// </summary>
        public List<ExporterPreset> UserPresets { get; } = new List<ExporterPreset>();
        public List<ExporterPreset> DefaultPresets { get; } = new List<ExporterPreset>();
        public const string PresetsFolder = "ExportPresets";
        public const string UserPresetsFolder = "UserPresets";
        /// <summary>
        /// This file sits in the presets root, not in the user folder, so the user-preset listing
        /// never picks it up.
        /// </summary>
        public const string LastTimePresetFileName = "LastTimePreset.json";
        private readonly IFileAccessor<ExporterPreset> _fileAccessor;
        private readonly IHardDriveStorage _hardDriveStorage;
        private readonly IDirectory _directory;
        private readonly IFile _file;
        private readonly IErrorLogger _errorLogger;

        public ExporterPresetsService(IFileAccessor<ExporterPreset> fileAccessor, IHardDriveStorage hardDriveStorage, IErrorLogger errorLogger,
            IDirectory directory, IFile file)
        {
            _fileAccessor = fileAccessor ?? throw new ArgumentNullException(nameof(fileAccessor));
            _hardDriveStorage = hardDriveStorage ?? throw new ArgumentNullException(nameof(hardDriveStorage));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _file = file ?? throw new ArgumentNullException(nameof(file));
        }

        public static string GetPresetsRootPath()
        {
            return Path.Combine(CamtasiaPathProvider.LocalAppData, PresetsFolder);
        }

        public static string UserPresetFolder()
        {
            return Path.Combine(GetPresetsRootPath(), UserPresetsFolder);
        }

        /// <summary>
        /// The method copies each settings item's data into a new preset. A SmartPlayer settings
        /// view model adds its options data and SCORM data right after its own data. The result is
        /// not a default preset and has no display name. It returns null if the serialization round
        /// trip fails.
        /// </summary>
        public ExporterPreset CreatePresetFrom(FileTypeItem fileType)
        {
            var newPreset = new ExporterPreset();
            newPreset.Type = fileType.Type;
            var typeSettings = new List<ExporterSettingsData>();

            foreach (var setting in fileType.FileTypeSettings)
            {
                typeSettings.Add(setting.SettingsData);

                if (setting is ExporterSmartPlayerSettingsViewModel castedSetting)
                {
                    typeSettings.Add(castedSetting.SmartPlayerOptionsData);
                    typeSettings.Add(castedSetting.ScormData);
                }
            }

            newPreset.TypeSettings = typeSettings;

            // We generate new objects by serializing the preset then deserializing
            // that same preset from JSON for two reasons
            // 1. It's currently the only way to guarantee that the data in the
            // various viewmodels getss preserved
            // 2. It provides a way to fail early if some data can't be preserved
            // (e.g. if we need to support saving certain viewmodel state that we
            // don't have a representation of in our viewmodel)
            try
            {
                var serializer = new ExporterPresetSerializer();
                var serializedPresetSettings = serializer.Serialize(newPreset);
                newPreset = serializer.Deserialize(serializedPresetSettings);
            }
            catch (Exception ex)
            {
                _errorLogger.LogError(ex.Message);
                return null;
            }

            return newPreset;
        }

        /// <summary>
        /// Default presets are created only on the first call. The user list is rebuilt from disk
        /// on every call.
        /// </summary>
        public void InitializeExistingPresets()
        {
            if (DefaultPresets.Count <= 0)
            {
                DefaultPresets.AddRange(DefaultExporterPresets.CreateDefaultPresets());
            }
            RefreshUserPresetList();
        }

        /// <summary>
        /// If the user folder does not exist, the method leaves the list untouched. Otherwise the
        /// old entry is removed before the file is read, so a rejected file leaves no entry under
        /// that name.
        /// </summary>
        public void ReloadUserPreset(string presetName)
        {
            if (!_hardDriveStorage.DirectoryExist(UserPresetFolder()))
            {
                return;
            }
            if (UserPresets.Any(preset => preset.DisplayName == presetName))
            {
                UserPresets.Remove(UserPresets.Where(preset => preset.DisplayName == presetName).Single());
            }
            AddUserPresetFromDisk(GetPresetFilePath(presetName));
        }

        /// <summary>
        /// The version is checked before the file is loaded. A file from another major version, or
        /// from a newer minor version, is skipped but stays on disk. A file whose version cannot be
        /// read is deleted by ValidateVersion.
        /// </summary>
        private void AddUserPresetFromDisk(string presetFile)
        {
            if (!ValidateVersion(presetFile))
            {
                return;
            }

            var userPreset = LoadPreset(presetFile);
            if (userPreset is null)
            {
                // Preset file was probably corrupted. Let's try to delete it
                try
                {
                    _hardDriveStorage.DeleteFile(presetFile);
                }
                catch (Exception)
                {
                    // We failed to delete the preset, lets not take the load down with us
                }

                return;
            }

            // make sure the preset is valid
            if (userPreset.IsValid())
            {
                // The display name is not serialized, so it comes from the file name, for example
                // "Web" for "Web.json".
                userPreset.DisplayName = Path.GetFileNameWithoutExtension(presetFile);
                UserPresets.Add(userPreset);
            }
            else
            {
                _errorLogger.LogError(NeverTranslateClass.NeverTranslate("Preset with file '" + presetFile + "' is invalid and will not be loaded"));
            }
        }

        /// <summary>
        /// The list is cleared first, so a missing folder or a failed listing leaves it empty.
        /// </summary>
        private void RefreshUserPresetList()
        {
            UserPresets.Clear();
            if (!_hardDriveStorage.DirectoryExist(UserPresetFolder()))
            {
                return;
            }

            IEnumerable<string> files;
            try
            {
                // The extension check lower-cases the extension, so ".JSON" files are also loaded.
                files = _directory.EnumerateFiles(UserPresetFolder()).Where(file => System.IO.Path.GetExtension(file).ToLower() == ".json");
            }
            catch (Exception ex)
            {
                _errorLogger.LogError(ex.Message);
                return;
            }

            foreach (string presetFile in files)
            {
                AddUserPresetFromDisk(presetFile);
            }
        }

        /// <summary>
        /// The file is written before the list changes, so a failed write leaves the in-memory list
        /// as it was.
        /// </summary>
        public void SavePreset(ExporterPreset preset)
        {
            _fileAccessor.Write(preset, GetPresetFilePath(preset.DisplayName));
            UserPresets.RemoveAll(oldPreset => oldPreset.DisplayName == preset.DisplayName);
            UserPresets.Add(preset);
        }

        /// <summary>
        /// The file is deleted before the entry is removed, so if the delete throws, the entry
        /// stays in the list.
        /// </summary>
        public void DeletePreset(string presetName)
        {
            _file.Delete(GetPresetFilePath(presetName));
            UserPresets.RemoveAll(oldPreset => oldPreset.DisplayName == presetName);
        }

        public bool IsPresetFilepathTooLong(string presetName)
        {
            return _hardDriveStorage.IsFilePathTooLong(GetPresetFilePath(presetName));
        }

        public bool DoesPresetExistOnDisk(string presetName)
        {
            return _hardDriveStorage.FileExist(GetPresetFilePath(presetName));
        }

        /// <summary>
        /// The name is used as the file name unchanged, so "Web" maps to the
        /// ExportPresets\UserPresets\Web.json path under local application data.
        /// </summary>
        public string GetPresetFilePath(string presetName)
        {
            return Path.Combine(UserPresetFolder(), presetName + ".json");
        }

        private static string LastTimePresetFilePath()
        {
            return Path.Combine(CamtasiaPathProvider.LocalAppData, PresetsFolder, LastTimePresetFileName);
        }

        /// <summary>
        /// If building the preset fails, nothing is written. A failed write is logged and not
        /// rethrown.
        /// </summary>
        public void SaveCurrentSettings(FileTypeItem fileType)
        {
            var preset = CreatePresetFrom(fileType);
            if (preset != null)
            {
                try
                {
                    _fileAccessor.Write(preset, LastTimePresetFilePath());
                }
                catch (Exception ex)
                {
                    _errorLogger.LogError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns null when the version check fails or the file is missing or unreadable. Invalid
        /// settings are repaired in place rather than rejected.
        /// </summary>
        public ExporterPreset LoadLastTimeCustomPreset()
        {
            if (!ValidateVersion(LastTimePresetFilePath()))
            {
                return null;
            }

            var preset = LoadPreset(LastTimePresetFilePath());
            preset?.FixWithDefaultValueIfInvalid();
            return preset;
        }

        /// <summary>
        /// Returns null if the file is missing or reading it throws. The read is given the current
        /// preset version.
        /// </summary>
        private ExporterPreset LoadPreset(string presetFilePath)
        {
            if (!_hardDriveStorage.FileExist(presetFilePath))
            {
                return null;
            }

            try
            {
                return _fileAccessor.Read(presetFilePath, ExporterDefines.ExporterPresetVersion);
            }
            catch (Exception ex)
            {
                _errorLogger.LogError(ex.Message);
            }

            return null;
        }

        /// <summary>
        /// A null preset gives an empty string, and a user preset gives its display name. A default
        /// preset gives its starred saved name, such as "*GIF".
        /// </summary>
        public static string GetSavedPresetName(ExporterPreset preset)
        {
            if (preset is null)
            {
                return string.Empty;
            }

            if (!preset.IsDefault)
            {
                return preset.DisplayName;
            }

            return DefaultExporterPresets.GetDefaultPresetName(preset);
        }

        /// <summary>
        /// A file with no readable version is deleted and rejected. Otherwise the major version
        /// must match and the minor version may not be newer. For example, with a current version
        /// of 2.3, file version 2.1 passes, while 2.5 and 3.0 are rejected.
        /// </summary>
        private bool ValidateVersion(string presetFilePath)
        {
            var version = _fileAccessor.FileVersion(presetFilePath);
            if (version is null)
            {
                _hardDriveStorage.DeleteFile(presetFilePath);
                return false;
            }

            if (version.Major != ExporterDefines.ExporterPresetVersion.Major || version.Minor > ExporterDefines.ExporterPresetVersion.Minor)
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// A null or empty name returns null. Default presets are checked first against their
        /// starred saved names. Only then is the first user preset with that display name returned,
        /// or null if none matches.
        /// </summary>
        public ExporterPreset GetPresetFromRegistryPresetName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            foreach (var preset in DefaultPresets)
            {
                if (DefaultExporterPresets.GetDefaultPresetName(preset) == name)
                {
                    return preset;
                }
            }

            return UserPresets.Where(preset => preset.DisplayName == name).FirstOrDefault();
        }
    }
}
