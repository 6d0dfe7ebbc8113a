/*
 * Builds and hands out two fixed sets of handlers that move content in and out of a package: seven
 * export handlers and seven import entries. The constructor checks and stores every injected
 * service, then wraps each set in a Lazy, so no handler is built until a set is first read through
 * PackageExportContents or PackageImportContents. Each export handler is given the services it
 * needs. Each import entry pairs a file extension, an import method of one stored service, a
 * package folder and a display title. Both sets are built from the same stored fields, so they
 * share those service instances, such as the directory and file abstractions.
 */
using System;
using System.Collections.Generic;

namespace WPFCamtasia.Packaging;

public partial class PackageContentProvider : IPackageContentProvider
{
    /// <summary>
    /// These services are stored so they can be passed into the handlers built by
    /// InitPackageExportContents and InitPackageImportContents.
    /// </summary>
    private readonly WPFCommonFiles.Templates.ITemplatePopulator _templatePopulator;
    private readonly WPFCamtasia.Project.IProjectZipper _projectZipper;
    private readonly SystemInterface.IO.IDirectory _directory;
    private readonly SystemInterface.IO.IFile _file;
    private readonly WPFCamtasia.Project.IProjectImporter _projectImporter;
    private readonly Theming.IThemeProvider _themeProvider;
    private readonly Theming.ThemeActions.IThemeExporter _themeExporter;
    private readonly Theming.ThemeActions.IThemeImporter _themeImporter;
    private readonly WPFCamtasia.Library.ILibraryItemsViewModel _libraryItemsViewModel;
    private readonly WPFCamtasia.Library.ILibraryExportManager _libraryExportManager;
    private readonly WPFCamtasia.Presets.IPresetPathProvider _presetPathProvider;
    private readonly WPFCamtasia.Favorites.IFavoritesPathProvider _favoritesPathProvider;
    private readonly WPFCamtasia.Library.ILibzipImporter _libzipImporter;
    private readonly WPFCamtasia.Shortcuts.IShortcutBroker _shortcutBroker;
    private readonly WPFCamtasia.Favorites.FavoritesImporter _favoritesImporter;
    private readonly WPFCamtasia.Presets.PresetExporter _presetExporter;
    private readonly WPFCamtasia.Presets.IPresetImporter _presetImporter;
    private readonly WPFCommonFiles.Exporter.Presets.IExporterPresetsService _exporterPresetsService;
    private readonly WPFCommonFiles.Exporter.Presets.IExporterPresetImporter _exporterPresetImporter;
    /// <summary>
    /// Each Lazy runs its init method at most once, on the first read of Value. Later reads return
    /// that same list, so every caller shares one set of handler instances.
    /// </summary>
    private readonly Lazy<IEnumerable<IPackageExportContent>> _packageExportContents;
    private readonly Lazy<IEnumerable<IPackageImportContent>> _packageImportContents;

    /// <summary>
    /// Every parameter is required. A null argument stops construction with an
    /// ArgumentNullException that names that parameter, and this happens before either Lazy is
    /// created.
    /// </summary>
    public PackageContentProvider(
        WPFCommonFiles.Templates.ITemplatePopulator templatePopulator,
        WPFCamtasia.Project.IProjectZipper projectZipper,
        SystemInterface.IO.IDirectory directory,
        SystemInterface.IO.IFile file,
        WPFCamtasia.Project.IProjectImporter projectImporter,
        Theming.IThemeProvider themeProvider,
        Theming.ThemeActions.IThemeExporter themeExporter,
        Theming.ThemeActions.IThemeImporter themeImporter,
        WPFCamtasia.Library.ILibraryItemsViewModel libraryItemsViewModel,
        WPFCamtasia.Library.ILibraryExportManager libraryExportManager,
        WPFCamtasia.Library.ILibzipImporter libzipImporter,
        WPFCamtasia.Presets.IPresetPathProvider presetPathProvider,
        WPFCamtasia.Favorites.IFavoritesPathProvider favoritesPathProvider,
        WPFCamtasia.Shortcuts.IShortcutBroker shortcutBroker,
        WPFCamtasia.Favorites.FavoritesImporter favoritesImporter,
        WPFCamtasia.Presets.PresetExporter presetExporter,
        WPFCamtasia.Presets.IPresetImporter presetImporter,
        WPFCommonFiles.Exporter.Presets.IExporterPresetsService exporterPresetsService,
        WPFCommonFiles.Exporter.Presets.IExporterPresetImporter exporterPresetImporter)
    {
        _templatePopulator = templatePopulator ?? throw new ArgumentNullException(nameof(templatePopulator));
        _projectZipper = projectZipper ?? throw new ArgumentNullException(nameof(projectZipper));
        _directory = directory ?? throw new ArgumentNullException(nameof(directory));
        _file = file ?? throw new ArgumentNullException(nameof(file));
        _projectImporter = projectImporter ?? throw new ArgumentNullException(nameof(projectImporter));
        _themeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
        _themeExporter = themeExporter ?? throw new ArgumentNullException(nameof(themeExporter));
        _themeImporter = themeImporter ?? throw new ArgumentNullException(nameof(themeImporter));
        _libraryItemsViewModel = libraryItemsViewModel ?? throw new ArgumentNullException(nameof(libraryItemsViewModel));
        _libraryExportManager = libraryExportManager ?? throw new ArgumentNullException(nameof(libraryExportManager));
        _libzipImporter = libzipImporter ?? throw new ArgumentNullException(nameof(libzipImporter));
        _presetPathProvider = presetPathProvider ?? throw new ArgumentNullException(nameof(presetPathProvider));
        _favoritesPathProvider = favoritesPathProvider ?? throw new ArgumentNullException(nameof(favoritesPathProvider));
        _shortcutBroker = shortcutBroker ?? throw new ArgumentNullException(nameof(shortcutBroker));
        _favoritesImporter = favoritesImporter ?? throw new ArgumentNullException(nameof(favoritesImporter));
        _presetExporter = presetExporter ?? throw new ArgumentNullException(nameof(presetExporter));
        _presetImporter = presetImporter ?? throw new ArgumentNullException(nameof(presetImporter));
        _exporterPresetsService = exporterPresetsService ?? throw new ArgumentNullException(nameof(exporterPresetsService));
        _exporterPresetImporter = exporterPresetImporter ?? throw new ArgumentNullException(nameof(exporterPresetImporter));

        // The init methods are passed in rather than called here, so handler creation waits until
        // first use. In the default Lazy thread-safety mode, concurrent first reads still build
        // each list only once.
        _packageExportContents = new Lazy<IEnumerable<IPackageExportContent>>(InitPackageExportContents);
        _packageImportContents = new Lazy<IEnumerable<IPackageImportContent>>(InitPackageImportContents);
    }

    /// <summary>
    /// Builds one export handler per content kind, each given only the services it uses. The
    /// directory abstraction goes to all seven handlers, but the file abstraction goes only to the
    /// favorites and exporter preset handlers. Argument order differs between constructors, such as
    /// the preset handler taking the directory first, so check each signature when editing.
    /// </summary>
    private IEnumerable<IPackageExportContent> InitPackageExportContents()
    {
        return new List<IPackageExportContent>
        {
            new TemplatePackageExportContent(_templatePopulator, _projectZipper, _directory),
            new ThemePackageExportContent(_themeProvider, _themeExporter, _directory),
            new LibraryPackageExportContent(_libraryItemsViewModel, _libraryExportManager, _directory),
            new ShortcutPackageExportContent(_shortcutBroker, _directory),
            new FavoritesPackageExportContent(_favoritesPathProvider, _directory, _file),
            new PresetPackageExportContent(_directory, _presetExporter, _presetPathProvider),
            new ExporterPresetPackageExportContent(_exporterPresetsService, _file, _directory)
        };
    }

    /// <summary>
    /// Each handler finds its content in the package by the subfolder and file extension that the
    /// matching export writes; the tools are imported as their whole folder (no extension). Type is
    /// the content title that the import summary shows.
    /// </summary>
    private IEnumerable<IPackageImportContent> InitPackageImportContents()
    {
        // Each import method is bound as a delegate to the service instance held in its field when
        // this list is built. The favorites and exporter preset entries both use ".json", so their
        // folder names are the only thing that separates them.
        return new List<IPackageImportContent>
        {
            new PackageImportContent(".camtemplate", _projectImporter.ImportTemplateAsync, PackagingDefines.TemplatesFolderName, WPFElementsRes.Properties.Resources.IDS_Templates),
            new PackageImportContent(".camtheme", _themeImporter.ImportThemeFileSilentlyAsync, PackagingDefines.ThemesFolderName, WPFElementsRes.Properties.Resources.IDS_Themes),
            new PackageImportContent(".libzip", _libzipImporter.ImportLibzipFileSilentlyAsync, PackagingDefines.LibrariesFolderName, WPFElementsRes.Properties.Resources.IDS_Libraries),
            new PackageImportContent(".camshortcuts", _shortcutBroker.ImportShortcutsToRepositoryAsync, PackagingDefines.ShortcutsFolderName, WPFElementsRes.Properties.Resources.IDS_Shortcuts),
            new PackageImportContent(".json", _favoritesImporter.ImportAsync, PackagingDefines.FavoritesFolderName, WPFElementsRes.Properties.Resources.IDS_Tools_Favorites),
            new PackageImportContent(string.Empty, _presetImporter.ImportAsync, PackagingDefines.ToolsFolderName, WPFElementsRes.Properties.Resources.IDS_Tools),
            new PackageImportContent(".json", _exporterPresetImporter.ImportAsync, PackagingDefines.ExporterPresetsFolderName, WPFElementsRes.Properties.Resources.IDS_Exporter_Presets)
        };
    }

    #region IPackageContentProvider Members

    /// <summary>
    /// Reading either property for the first time runs the matching init method. The lists are
    /// exposed as IEnumerable, so callers iterate them rather than reach them through the List
    /// type.
    /// </summary>
    public IEnumerable<IPackageExportContent> PackageExportContents => _packageExportContents.Value;
    public IEnumerable<IPackageImportContent> PackageImportContents => _packageImportContents.Value;

    #endregion
}
