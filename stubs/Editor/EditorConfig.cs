// Stand-in for the native engine's editor configuration object (what IManagedConfigProvider exposes
// to managed code): the settings live in memory for the session, under the editor's registry path
// by name only; nothing is read from or written to the registry.
using System.IO;
using EditionConstantsCS;
using WPFCommonFiles.Batch;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Updater;

namespace Editor
{
    public class EditorConfig : IEditorConfig
    {
        private readonly UpdaterConfig _updaterConfig;

        public EditorConfig(UpdaterConfig updaterConfig)
        {
            _updaterConfig = updaterConfig;
        }

        public GeneralConfig GeneralConfig { get; private set; } = new GeneralConfig();
        public BinConfig BinConfig { get; private set; } = new BinConfig();
        public LibraryConfig LibraryConfig { get; private set; } = new LibraryConfig();
        public ImproveSpeechConfig ImproveSpeechConfig { get; private set; } = new ImproveSpeechConfig();
        public UpdaterConfig UpdaterConfig => _updaterConfig;
        public FavoritesPanelConfig FavoritesConfig { get; private set; } = new FavoritesPanelConfig();
        public BatchDialogConfig BatchDialogConfig { get; private set; } = new BatchDialogConfig();
        public TransitionsPanelConfig TransitionsConfig { get; private set; } = new TransitionsPanelConfig();
        public BehaviorsPanelConfig BehaviorsConfig { get; private set; } = new BehaviorsPanelConfig();

        public string ConfigPath => RegistryKeyPathProvider.EditorRegKeyPath;

        public string PluginConfigPath => ConfigPath + @"\Plugins";

        /// <summary>
        /// The settings are only in memory, so there is nothing newer to read.
        /// </summary>
        public void Load()
        {
        }

        /// <summary>
        /// Without a stored entry, deleting it leaves the settings at their defaults.
        /// </summary>
        public void DeleteRegistryEntry()
        {
            GeneralConfig = new GeneralConfig();
            BinConfig = new BinConfig();
            LibraryConfig = new LibraryConfig();
            ImproveSpeechConfig = new ImproveSpeechConfig();
            FavoritesConfig = new FavoritesPanelConfig();
            BatchDialogConfig = new BatchDialogConfig();
            TransitionsConfig = new TransitionsPanelConfig();
            BehaviorsConfig = new BehaviorsPanelConfig();
        }

        /// <summary>
        /// Writes the key with no values, as nothing is stored under it.
        /// </summary>
        public bool BackUpRegistryEntry(string regFilePath)
        {
            File.WriteAllText(regFilePath, "Windows Registry Editor Version 5.00\r\n\r\n[HKEY_CURRENT_USER\\" + ConfigPath + "]\r\n");
            return true;
        }
    }
}
