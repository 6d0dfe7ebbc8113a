/*
 * Builds the list of templates from the templates folder on disk and rebuilds it whenever the
 * mediator reports a change or a finished download. Each sub-folder that contains a template
 * project becomes one TemplateData entry, whose display name comes from the folder's info file
 * when that file can be read. Downloads are also recorded by their download id, so a caller can
 * later look up the name of a template from the id it started with. Each rebuild clears and
 * refills the same AvailableTemplates collection and then raises TemplatesUpdated.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using SystemInterface.IO;
using WPFCommonFiles.FileAccessor;

namespace WPFCommonFiles.Templates;

/// <summary>
/// Lists the templates in the templates folder, one sub-folder each holding a project, its info
/// file and its preview, and lists them again whenever the mediator says they changed.
/// </summary>
public class TemplatePopulator : ITemplatePopulator
{
    /// <summary>
    /// Only the project files that match this pattern turn a sub-folder into a template.
    /// </summary>
    private const string TemplateProjectPattern = "*.tsctemplate";

    private readonly ITemplatePathProvider _templatePathProvider;
    private readonly IDirectory _directory;
    private readonly IFileAccessor<TemplateSerializationData> _templateInfoAccessor;
    /// <summary>
    /// Maps each download id to the template name reported for it. Entries are added or overwritten
    /// but never removed, so an id stays resolvable for the life of this object.
    /// </summary>
    private readonly Dictionary<Guid, string> _downloadedTemplates = new();

    public TemplatePopulator(ITemplatePathProvider templatePathProvider, IDirectory directory, IFileAccessor<TemplateSerializationData> templateInfoAccessor, ITemplateMediator templateMediator)
    {
        _templatePathProvider = templatePathProvider ?? throw new ArgumentNullException(nameof(templatePathProvider));
        _directory = directory ?? throw new ArgumentNullException(nameof(directory));
        _templateInfoAccessor = templateInfoAccessor ?? throw new ArgumentNullException(nameof(templateInfoAccessor));
        if (templateMediator == null)
        {
            throw new ArgumentNullException(nameof(templateMediator));
        }

        // Both handlers are attached before the first Populate, so a change reported during
        // construction also rebuilds the list.
        templateMediator.TemplatesChanged += (_, _) => Populate();
        templateMediator.TemplateDownloaded += OnTemplateDownloaded;
        // The templates saved before are listed from the start.
        Populate();
    }

    public ObservableCollection<TemplateData> AvailableTemplates { get; } = new();

    public TemplateData? CurrentlyOpenedTemplate { get; private set; }

    public event EventHandler? TemplatesUpdated;

    public string? GetTemplateNameFromDownloadId(Guid downloadId)
    {
        // Returns null for an id that no download has reported.
        return _downloadedTemplates.TryGetValue(downloadId, out var templateName) ? templateName : null;
    }

    /// <summary>
    /// A folder without a template project is skipped; one whose info file can't be read is
    /// named after its project file.
    /// </summary>
    public void Populate()
    {
        // The same collection instance is cleared and refilled in place, so bound views see the
        // reset followed by one add per template. Entries are not carried over from the previous
        // pass.
        AvailableTemplates.Clear();
        var templatesFolder = _templatePathProvider.FilePath;
        // When the templates folder is missing, the list stays empty but TemplatesUpdated is still
        // raised below.
        if (_directory.Exists(templatesFolder))
        {
            foreach (var templateDirectory in _directory.GetDirectories(templatesFolder))
            {
                // If a folder holds several project files, the first one the directory returns is
                // used. Folders with none are skipped.
                var projectPath = _directory.GetFiles(templateDirectory, TemplateProjectPattern).FirstOrDefault();
                if (projectPath != null)
                {
                    AvailableTemplates.Add(new TemplateData
                    {
                        TemplateDisplayName = ReadName(templateDirectory) ?? Path.GetFileNameWithoutExtension(projectPath),
                        TemplateDirectory = templateDirectory,
                        TemplateProjectFullPath = projectPath,
                        TemplatePreviewFileFullPath = Path.Combine(templateDirectory, Path.GetFileNameWithoutExtension(projectPath) + TemplateDefines.TemplatePreviewFileName)
                    });
                }
            }
        }

        TemplatesUpdated?.Invoke(this, EventArgs.Empty);
    }

    public void SetCurrentlyOpenedTemplate(string originalFilePath)
    {
        // Matching is an exact, case-sensitive string comparison on the project path. When nothing
        // matches, the property becomes null, and the previous selection is cleared as well.
        // Because the match holds an instance from the current list, it can refer to an old
        // instance after a later Populate.
        CurrentlyOpenedTemplate = AvailableTemplates.FirstOrDefault(t => t.TemplateProjectFullPath == originalFilePath);
    }

    private string? ReadName(string templateDirectory)
    {
        try
        {
            // Any failure while reading the info file, such as a missing file, a bad format or a
            // version mismatch, falls through to the catch. The project file name is then used as
            // the display name.
            return _templateInfoAccessor.Read(Path.Combine(templateDirectory, TemplateDefines.TemplateInfoFile), TemplateDefines.Version).Name;
        }
        catch (Exception)
        {
            return null;
        }
    }

    private void OnTemplateDownloaded(object? sender, TemplateDownloadedEventArgs e)
    {
        // The name is stored before Populate runs. That way, handlers of TemplatesUpdated raised
        // by Populate can already resolve this download id. A repeated id replaces the earlier
        // name.
        _downloadedTemplates[e.DownloadId] = e.TemplateName;
        Populate();
    }
}
