using WPFCommonFiles.Batch;
using WPFCommonFiles.Updater;

namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The editor's settings, grouped by the part of the editor that reads them, with where they
    /// are kept.
    /// </summary>
    public interface IEditorConfig
    {
        GeneralConfig GeneralConfig { get; }
        BinConfig BinConfig { get; }
        LibraryConfig LibraryConfig { get; }
        ImproveSpeechConfig ImproveSpeechConfig { get; }
        UpdaterConfig UpdaterConfig { get; }
        FavoritesPanelConfig FavoritesConfig { get; }
        BatchDialogConfig BatchDialogConfig { get; }
        TransitionsPanelConfig TransitionsConfig { get; }
        BehaviorsPanelConfig BehaviorsConfig { get; }

        /// <summary>
        /// The registry path the settings are kept under.
        /// </summary>
        string ConfigPath { get; }

        /// <summary>
        /// The registry path under which plugins keep their settings.
        /// </summary>
        string PluginConfigPath { get; }

        void Load();
        void DeleteRegistryEntry();

        /// <summary>
        /// Writes the settings' registry entry to the given .reg file; false when that failed.
        /// </summary>
        bool BackUpRegistryEntry(string regFilePath);
    }
}
