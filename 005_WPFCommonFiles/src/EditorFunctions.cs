using InteropDependencies.ExternalWebAccess;

namespace WPFCommonFiles
{
    /// <summary>
    /// The folder new projects are kept in.
    /// </summary>
    public delegate string GetProjectFolderFunction();

    /// <summary>
    /// Opens the online help page for a topic.
    /// </summary>
    public delegate void LaunchOnlineHelpFunction(HelpTopics helpTopic);

    /// <summary>
    /// The folder a package was last exported to.
    /// </summary>
    public delegate string GetMRUPackageFolderFunction();

    /// <summary>
    /// Remembers the folder a package was exported to.
    /// </summary>
    public delegate void SetMRUPackageFolderFunction(string folder);

    /// <summary>
    /// Whether a settings file is copied from an older version's path to the current one.
    /// </summary>
    public delegate bool ShouldMigrateBasedOnLocationFunction(string sourcePath, string destinationPath);

    /// <summary>
    /// Whether the project being edited was made from a template.
    /// </summary>
    public delegate bool IsEditingProjectBasedOnTemplateFunction();

    /// <summary>
    /// Opens the help on saving templates.
    /// </summary>
    public delegate void LaunchSaveTemplateTipHelpFunction();

    /// <summary>
    /// Ends text editing on the canvas.
    /// </summary>
    public delegate void StopTextEditingFunction();

    /// <summary>
    /// Remembers the callout added last, by its file and type.
    /// </summary>
    public delegate void SetLastUsedCalloutFunction(string filePath, string fileType);
}
