// Stand-in for the native engine's editor configuration object (what IManagedConfigProvider exposes
// to managed code): the settings are kept in the engine's configuration file (Config.json in its data
// folder, written when the editor closes and read at the next start), under the editor's registry
// path by name only; nothing is read from or written to the registry.
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using EditionConstantsCS;
using WPFCommonFiles.Batch;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Updater;

namespace Editor
{
    public class EditorConfig : IEditorConfig
    {
        private readonly UpdaterConfig _updaterConfig;
        private readonly string _filePath;

        /// <summary>
        /// Reads the settings kept in the configuration file, if there is one.
        /// </summary>
        public EditorConfig(UpdaterConfig updaterConfig, string filePath)
        {
            _updaterConfig = updaterConfig;
            _filePath = filePath;
            Load();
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
        /// Reads the settings last written to the configuration file; those it does not hold keep
        /// their values, but an updater switch it does not hold takes the default that the updater's
        /// own Load gives it (automatic checks on, the others off).
        /// </summary>
        public void Load()
        {
            var file = ConfigFile.Read(_filePath);
            T Section<T>(T current) => file[typeof(T).Name] is JsonObject section ? section.Deserialize<T>() : current;
            GeneralConfig = Section(GeneralConfig);
            BinConfig = Section(BinConfig);
            LibraryConfig = Section(LibraryConfig);
            ImproveSpeechConfig = Section(ImproveSpeechConfig);
            FavoritesConfig = Section(FavoritesConfig);
            TransitionsConfig = Section(TransitionsConfig);
            BehaviorsConfig = Section(BehaviorsConfig);
            if (file[nameof(BatchDialogConfig)] is JsonObject batch)
            {
                BatchDialogConfig.LastUsedOutputFolder = (string)batch[nameof(BatchDialogConfig.LastUsedOutputFolder)];
                BatchDialogConfig.LastUsedPreset = (string)batch[nameof(BatchDialogConfig.LastUsedPreset)];
            }
            var updater = file[nameof(UpdaterConfig)] as JsonObject;
            _updaterConfig.EnableAutomaticUpdateCheck = (bool?)updater?[nameof(UpdaterConfig.EnableAutomaticUpdateCheck)] ?? true;
            _updaterConfig.ShowExtraUpdateStates = (bool?)updater?[nameof(UpdaterConfig.ShowExtraUpdateStates)] ?? false;
            _updaterConfig.EnableLocalUpdateResponse = (bool?)updater?[nameof(UpdaterConfig.EnableLocalUpdateResponse)] ?? false;
        }

        /// <summary>
        /// Puts the settings into the configuration file's content: the batch dialog's folder and
        /// preset and the updater's switches, as their own Save keeps them (the update ring is the
        /// deployment's), and the other sections whole.
        /// </summary>
        public void Save(JsonObject file)
        {
            foreach (var section in new object[] { GeneralConfig, BinConfig, LibraryConfig, ImproveSpeechConfig, FavoritesConfig, TransitionsConfig, BehaviorsConfig })
                file[section.GetType().Name] = JsonSerializer.SerializeToNode(section, section.GetType());
            file[nameof(BatchDialogConfig)] = new JsonObject { [nameof(BatchDialogConfig.LastUsedOutputFolder)] = BatchDialogConfig.LastUsedOutputFolder, [nameof(BatchDialogConfig.LastUsedPreset)] = BatchDialogConfig.LastUsedPreset };
            file[nameof(UpdaterConfig)] = new JsonObject
            {
                [nameof(UpdaterConfig.EnableAutomaticUpdateCheck)] = _updaterConfig.EnableAutomaticUpdateCheck,
                [nameof(UpdaterConfig.ShowExtraUpdateStates)] = _updaterConfig.ShowExtraUpdateStates,
                [nameof(UpdaterConfig.EnableLocalUpdateResponse)] = _updaterConfig.EnableLocalUpdateResponse
            };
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
