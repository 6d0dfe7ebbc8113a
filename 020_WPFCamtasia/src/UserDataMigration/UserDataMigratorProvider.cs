/*
 * Builds a fixed list of user data migrators, one each for library, templates, themes, presets,
 * favorites, shortcuts and device frames, from the file system, logging, theme and path-provider
 * services it is given. The list is created lazily on the first read of UserDataMigrators and
 * reused afterwards. All seven migrators share a single MigrationLocationValidator, whose
 * ShouldMigrate method is passed to each as a delegate. The list order is the order in which
 * UserDataMigrationRunner calls them.
 */
using System;
using System.Collections.Generic;
using SharedManagedTypes.IOHelpers;
using SharedManagedTypes.Logging;
using SharedManagedTypes.UserDataMigration;
using SystemInterface.IO;
using Theming;
using WPFCamtasia.Favorites;
using WPFCamtasia.Presets;
using WPFCamtasia.Project;
using WPFCamtasia.Shortcuts;
using SharedManagedTypes.AssetMigrator;
using WPFCommonFiles;
using WPFCamtasia.Library;
using WPFPropertiesPanel.DeviceFrames;
using WPFCamtasia.Library.Migration;

namespace WPFCamtasia.UserDataMigration
{
    public class UserDataMigratorProvider : IUserDataMigratorProvider
    {
        private readonly IDirectory _directory;
        private readonly IFile _file;
        private readonly IHardLink _hardLink;
        private readonly IErrorLogger _errorLogger;
        private readonly IThemeProvider _themeProvider;
        private readonly IThemeReader _themeReader;
        private readonly IPresetDefines _presetDefines;
        private readonly ILibraryPathProvider _libraryPathProvider;
        private readonly ITemplatePathProvider _templatePathProvider;
        private readonly IThemePathProvider _themePathProvider;
        private readonly IPresetPathProvider _presetPathProvider;
        private readonly IFavoritesPathProvider _favoritesPathProvider;
        private readonly IShortcutPathProvider _shortcutPathProvider;
        private readonly IDeviceFramePathProvider _deviceFramePathProvider;
        private readonly IDirectoryCopier _directoryCopier;

        /// <summary>
        /// The first read runs InitMigrators, and later reads return the same list instance.
        /// </summary>
        public IEnumerable<IUserDataMigrator> UserDataMigrators => _userDataMigrators.Value;
        /// <summary>
        /// A Lazy&lt;T&gt; created with only a factory uses its default thread-safe mode, so even
        /// concurrent first reads build the list only once.
        /// </summary>
        private readonly Lazy<IEnumerable<IUserDataMigrator>> _userDataMigrators;

        public UserDataMigratorProvider(IDirectory directory,
            IFile file,
            IHardLink hardLink,
            IErrorLogger errorLogger,
            IThemeProvider themeProvider,
            IThemeReader themeReader,
            IPresetDefines presetDefines,
            ILibraryPathProvider libraryPathProvider,
            ITemplatePathProvider templatePathProvider,
            IThemePathProvider themePathProvider,
            IPresetPathProvider presetPathProvider,
            IFavoritesPathProvider favoritesPathProvider,
            IShortcutPathProvider shortcutPathProvider,
            IDeviceFramePathProvider deviceFramePathProvider,
            IDirectoryCopier directoryCopier)
        {
            // Every dependency is checked here, at construction. A missing service therefore fails
            // immediately with an ArgumentNullException naming the parameter, rather than when the
            // list is first built.
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _hardLink = hardLink ?? throw new ArgumentNullException(nameof(hardLink));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _themeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
            _themeReader = themeReader ?? throw new ArgumentNullException(nameof(themeReader));
            _presetDefines = presetDefines ?? throw new ArgumentNullException(nameof(presetDefines));
            _libraryPathProvider = libraryPathProvider ?? throw new ArgumentNullException(nameof(libraryPathProvider));
            _templatePathProvider = templatePathProvider ?? throw new ArgumentNullException(nameof(templatePathProvider));
            _themePathProvider = themePathProvider ?? throw new ArgumentNullException(nameof(themePathProvider));
            _presetPathProvider = presetPathProvider ?? throw new ArgumentNullException(nameof(presetPathProvider));
            _favoritesPathProvider = favoritesPathProvider ?? throw new ArgumentNullException(nameof(favoritesPathProvider));
            _shortcutPathProvider = shortcutPathProvider ?? throw new ArgumentNullException(nameof(shortcutPathProvider));
            _deviceFramePathProvider = deviceFramePathProvider ?? throw new ArgumentNullException(nameof(deviceFramePathProvider));
            _directoryCopier = directoryCopier ?? throw new ArgumentNullException(nameof(directoryCopier));

            // Only the factory is stored here; no validator or migrator is constructed until
            // UserDataMigrators is first read.
            _userDataMigrators = new Lazy<IEnumerable<IUserDataMigrator>>(InitMigrators);
        }

        private IEnumerable<IUserDataMigrator> InitMigrators()
        {
            // One validator instance is shared by all migrators, so any state it keeps between
            // ShouldMigrate calls is seen by every migrator.
            var migrationLocationValidator = new MigrationLocationValidator(_file, _directory);

            // Order matters, because the runner migrates in exactly this sequence, library first
            // and device frames last. The migrators do not all receive the same services; presets,
            // for example, gets IDirectoryCopier and IPresetDefines instead of IDirectory and
            // IFile.
            return new List<IUserDataMigrator>
            {
                new UserLibraryMigrator(_directory, _file, _hardLink, _libraryPathProvider, _errorLogger, migrationLocationValidator.ShouldMigrate),
                new TemplateMigrator(_directory, _file, _templatePathProvider, _errorLogger, _hardLink, migrationLocationValidator.ShouldMigrate),
                new ThemeMigrator(_directory, _file, _themePathProvider, _themeProvider, _themeReader, _errorLogger, migrationLocationValidator.ShouldMigrate),
                new PresetsMigrator(_presetPathProvider, _errorLogger, _presetDefines, _directoryCopier, migrationLocationValidator.ShouldMigrate),
                new FavoritesMigrator(_directory, _file, _favoritesPathProvider, _errorLogger, migrationLocationValidator.ShouldMigrate),
                new ShortcutMigrator(_file, _shortcutPathProvider, _errorLogger, migrationLocationValidator.ShouldMigrate),
                new DeviceFrameMigrator(_directory, _hardLink, _deviceFramePathProvider, _errorLogger, migrationLocationValidator.ShouldMigrate)
            };
        }
    }
}
