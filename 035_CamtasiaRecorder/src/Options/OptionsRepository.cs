/*
 * Persists the recorder options as values under a per-user registry key, converting typed values
 * to registry forms and back. LoadOptions walks a fixed list of defaults, reads each stored value,
 * parses it by the type of the default and sets the result in the shared RecorderOptions.
 * SaveOptions writes each given option and sets it there too. ToStored and FromStored must stay
 * symmetric for every option type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Input;
using CamtasiaRecorder.Models;
using EditionConstantsCS;
using NeverTranslateNS;
using SystemInterface.Microsoft.Win32;
using WPFSharedFiles.Shortcuts;
using IRegistryKey = SystemInterface.Microsoft.Win32.IRegistryKey;

namespace CamtasiaRecorder.Options
{
    /// <summary>
    /// Loads the recorder options from the Options subkey of the recorder registry path into the
    /// shared <see cref="RecorderOptions"/>, and saves them back. An option with no stored value
    /// keeps its default.
    /// </summary>
    public class OptionsRepository : IOptionsRepository
    {
        public OptionsRepository(IRegistry registry, RecorderOptions recorderOptions)
        {
            _registry = registry ?? throw new ArgumentNullException(nameof(registry));
            _recorderOptions = recorderOptions ?? throw new ArgumentNullException(nameof(recorderOptions));
        }

        public void LoadOptions()
        {
            // CreateSubKey opens the key or creates it, so on a first run the key is empty and
            // every option takes its default.
            using (IRegistryKey key = _registry.CurrentUser.CreateSubKey(OptionsRegistryKey))
            {
                foreach (var option in Defaults())
                {
                    var stored = key.GetValue(option.Id, null);
                    // A stored value that cannot be parsed throws out of LoadOptions, and options
                    // later in the list are then not set.
                    option.Value = stored == null ? option.DefaultValue : FromStored(stored, option.DefaultValue);
                    _recorderOptions.Set(option);
                }
            }
        }

        /// <summary>
        /// Only the options passed are written; other stored values stay as they were.
        /// </summary>
        public void SaveOptions(IEnumerable<IRecorderOption> options)
        {
            using (IRegistryKey key = _registry.CurrentUser.CreateSubKey(OptionsRegistryKey))
            {
                foreach (var option in options)
                {
                    key.SetValue(option.Id, ToStored(option.Value));
                    // Saving also updates the shared options, so readers see the new values
                    // without a reload.
                    _recorderOptions.Set(option.Clone());
                }
            }
        }

        /// <summary>
        /// A lazy iterator: each enumeration reads the Documents and temp paths anew, and its order
        /// is the load order.
        /// </summary>
        private static IEnumerable<IRecorderOption> Defaults()
        {
            var documents = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            yield return Option(OptionIds.DefaultOutputFolder, Path.Combine(documents, "Camtasia"));
            yield return Option(OptionIds.TemporaryStorageFolder, Path.GetTempPath());
            yield return Option(OptionIds.RecordingSavePreference, RecordingSavePreference.AutoSaveToSpecificFolder);
            yield return Option(OptionIds.OpenEditorOnStop, true);
            yield return Option(OptionIds.ExitRecorderOnStop, false);
            yield return Option(OptionIds.MirrorCamera, false);
            yield return Option(OptionIds.RecordPauseResumeShortcut, new ShortcutCombination(Key.F9, ModifierKeys.None));
            yield return Option(OptionIds.StopShortcut, new ShortcutCombination(Key.F10, ModifierKeys.None));
            yield return Option(OptionIds.AddMarkerShortcut, new ShortcutCombination(Key.M, ModifierKeys.Control));
        }

        private static IRecorderOption Option<T>(string id, T defaultValue)
        {
            // Value and DefaultValue start equal; FromStored dispatches on the default's type, so
            // T decides how a stored value is parsed.
            return new RecorderOption<T> { Id = id, Value = defaultValue, DefaultValue = defaultValue };
        }

        /// <summary>
        /// Flags are kept as DWORDs, a shortcut as "Key,Modifiers" and everything else as text.
        /// </summary>
        private static object ToStored(object value)
        {
            // For example, true becomes 1, Ctrl+M becomes "M,Control", and an enum becomes its
            // name.
            return value switch
            {
                bool flag => flag ? 1 : 0,
                ShortcutCombination shortcut => $"{shortcut.Key},{shortcut.Modifiers}",
                _ => Convert.ToString(value)
            };
        }

        private static object FromStored(object stored, object defaultValue)
        {
            switch (defaultValue)
            {
                case bool:
                    // Any positive number reads as true, so 1 round-trips; 0 reads as false.
                    return Convert.ToInt32(stored) > 0;
                case ShortcutCombination:
                    // Splitting at the first comma only keeps flag combinations whole: "M,Control,
                    // Shift" gives "M" and "Control, Shift", which Trim and Enum.Parse read as
                    // both flags.
                    var parts = Convert.ToString(stored).Split(',', 2);
                    return new ShortcutCombination(Enum.Parse<Key>(parts[0]), Enum.Parse<ModifierKeys>(parts[1].Trim()));
                case Enum:
                    return Enum.Parse(defaultValue.GetType(), Convert.ToString(stored));
                default:
                    return Convert.ToString(stored);
            }
        }

        /// <summary>
        /// Built once, at type initialization, from the recorder key path and an Options subkey.
        /// </summary>
        private static readonly string OptionsRegistryKey = $"{RegistryKeyPathProvider.RecorderRegKeyPath}{NeverTranslateClass.NeverTranslate("\\Options")}";

        private readonly IRegistry _registry;
        private readonly RecorderOptions _recorderOptions;
    }
}
