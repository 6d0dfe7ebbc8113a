using System;
using System.IO;
using System.Linq;
using SharedManagedTypes;
using SystemInterface.IO;
using WPFCommonFiles.FileAccessor;

namespace WPFCommonFiles.Templates;

/// <summary>
/// Changes the templates in the templates folder through their info files, and tells the
/// mediator so the template list is read again.
/// </summary>
public class TemplateModifier : ITemplateModifier
{
    private readonly IDirectory _directory;
    private readonly IFileAccessor<TemplateSerializationData> _templateInfoAccessor;
    private readonly ITemplateMediator _templateMediator;

    public TemplateModifier(IDirectory directory, IFileAccessor<TemplateSerializationData> templateInfoAccessor, ITemplateMediator templateMediator)
    {
        _directory = directory ?? throw new ArgumentNullException(nameof(directory));
        _templateInfoAccessor = templateInfoAccessor ?? throw new ArgumentNullException(nameof(templateInfoAccessor));
        _templateMediator = templateMediator ?? throw new ArgumentNullException(nameof(templateMediator));
    }

    /// <summary>
    /// Removes the template's whole folder: project, info file and preview.
    /// </summary>
    public void DeleteTemplate(string templateFileFullPath)
    {
        _directory.Delete(Path.GetDirectoryName(templateFileFullPath), true);
        _templateMediator.NotifyTemplatesChanged();
    }

    /// <summary>
    /// Null when the folder holds no readable info file of this version.
    /// </summary>
    public TemplateSerializationData? GetTemplateInfo(string templateDirectory)
    {
        try
        {
            return _templateInfoAccessor.Read(InfoFile(templateDirectory), TemplateDefines.Version);
        }
        catch (Exception)
        {
            return null;
        }
    }

    public string RenameTemplate(string templateFileFullPath, string suggestedNewTemplateName)
    {
        var newName = MakeTemplateNameUnique(Path.GetDirectoryName(templateFileFullPath), suggestedNewTemplateName);
        _templateMediator.NotifyTemplatesChanged();
        return newName;
    }

    /// <summary>
    /// Makes the name differ from the names of the other templates beside this one, and writes it
    /// into this template's info file.
    /// </summary>
    public string MakeTemplateNameUnique(string templateDirectory, string templateName)
    {
        var otherNames = _directory.GetDirectories(Path.GetDirectoryName(templateDirectory))
            .Where(directory => !string.Equals(Path.GetFullPath(directory), Path.GetFullPath(templateDirectory), StringComparison.OrdinalIgnoreCase))
            .Select(directory => GetTemplateInfo(directory)?.Name)
            .Where(name => name != null)
            .ToList();
        var uniqueName = UniqueNameFromCollectionGenerator.GetUniqueName(templateName, otherNames);

        // A template without an info file gets one, its id taken from its folder's name.
        Guid.TryParse(Path.GetFileName(templateDirectory), out var id);
        var info = GetTemplateInfo(templateDirectory) ?? new TemplateSerializationData(id, TemplateDefines.Version, uniqueName, DateTime.Now);
        info.Name = uniqueName;
        _templateInfoAccessor.Write(info, InfoFile(templateDirectory));
        return uniqueName;
    }

    public void UpdateLastUsedDate(string templateFile)
    {
        File.SetLastAccessTime(templateFile, DateTime.Now);
    }

    private static string InfoFile(string templateDirectory) => Path.Combine(templateDirectory, TemplateDefines.TemplateInfoFile);
}
