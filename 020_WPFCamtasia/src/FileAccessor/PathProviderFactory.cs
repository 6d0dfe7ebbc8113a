namespace WPFCamtasia.FileAccessor
{
  using WPFCamtasia.Favorites;
  using WPFCamtasia.Library;
  using WPFCamtasia.Project;
  using WPFCamtasia.Shortcuts;
  using System;
  using System.IO;
  using WPFCommonFiles.Interfaces;
  using WPFCommonFiles.Presets;
  using WPFCommonFiles.DataTypes;
  using WPFCommonFiles.FileAccessor;
  using Theming;
  using Theming.Model;
  using NeverTranslateNS;
  using IProgramInfoGate = InteropDependencies.ApplicationInfo.IProgramInfoGate;

  /// <summary>
  /// Handles construction of path specific to Camtasia.
  /// </summary>
  public class PathProviderFactory : IPathProviderFactory
  {
    /// <summary>
    /// Shared parent folder under the local app data path for favorites, themes, templates and
    /// presets; the shortcut provider receives the app data root instead.
    /// </summary>
    private const string FeaturesFolderName = "Features";

    private readonly IProgramInfoGate _programInfoGate;
    private readonly IEditorConfig _editorConfig;

    /// <summary>
    /// Initializes a new instance of the <see cref="PathProviderFactory"/> class.
    /// </summary>
    /// <param name="programInfoGate">Program info gate.</param>
    /// <param name="editorConfig">Editor config.</param>
    public PathProviderFactory(IProgramInfoGate programInfoGate, IEditorConfig editorConfig)
    {
      // Null arguments fail here at construction rather than later, when a provider is first
      // requested.
      _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
      _editorConfig = editorConfig ?? throw new ArgumentNullException(nameof(editorConfig));
    }

    /// <summary>
    /// Gets a normal path provider for favorite item locations.
    /// </summary>
    /// <returns>A normal path provider for pointing to Camtasia favorite item locations.</returns>
    public IPathProvider GetFavoritesPathProvider()
    {
      // Each call builds a new provider and reads the app data path again.
      return new FavoritesPathProvider(Path.Combine(_programInfoGate.GetCamtasiaLocalAppDataPath(), FeaturesFolderName, "Favorites"));
    }

    /// <summary>
    /// Gets a normal path provider for library locations.
    /// </summary>
    /// <returns>A normal path provider for pointing to Camtasia library locations.</returns>
    public IPathProvider GetLibraryPathProvider()
    {
      return new LibraryPathProvider(_programInfoGate, _editorConfig);
    }

    /// <summary>
    /// Gets a normal path provider for shortcut item locations.
    /// </summary>
    /// <returns>A normal path provider for pointing to Camtasia shortcut item locations.</returns>
    public IPathProvider GetShortcutPathProvider()
    {
      return new ShortcutPathProvider(_programInfoGate.GetCamtasiaLocalAppDataPath());
    }

    /// <summary>
    /// Gets a normal path provider for theme item locations.
    /// </summary>
    /// <returns>A normal path provider for pointing to Camtasia theme item locations.</returns>
    public IPathProvider GetThemePathProvider()
    {
      // The theme model's major version is part of the path, so each major version uses its own
      // folder; major 3 makes the path end in \3.
      return new ThemePathProvider(Path.Combine(_programInfoGate.GetCamtasiaLocalAppDataPath(), FeaturesFolderName, NeverTranslateClass.NeverTranslate("Theming-Release"), ThemeModelVersion.ModelVersion.Major.ToString()));
    }

    /// <summary>
    /// Gets a normal path provider for template item locations.
    /// </summary>
    /// <returns>A normal path provider for pointing to Camtasia template item locations.</returns>
    public IPathProvider GetTemplatePathProvider()
    {
      // Templates and presets both receive the Features folder itself rather than a
      // feature-specific subfolder.
      return new TemplatePathProvider(Path.Combine(_programInfoGate.GetCamtasiaLocalAppDataPath(), FeaturesFolderName));
    }

    /// <summary>
    /// Gets a normal path provider for preset item locations.
    /// </summary>
    /// <returns>A normal path provider for pointing to Camtasia preset item locations.</returns>
    public IPathProvider GetPresetPathProvider()
    {
      return new PresetPathProvider(Path.Combine(_programInfoGate.GetCamtasiaLocalAppDataPath(), FeaturesFolderName));
    }
  }
}
