/*
 * Exposes an observable template list with a Populate call, a nullable current template set by its
 * original file path, a nullable name lookup by download ID, and an update event.
 */
using System;
using System.Collections.ObjectModel;

namespace WPFCommonFiles.Templates;

public interface ITemplatePopulator
{
    ObservableCollection<TemplateData> AvailableTemplates { get; }

    string? GetTemplateNameFromDownloadId(Guid downloadId);

    void Populate();

    TemplateData? CurrentlyOpenedTemplate { get; }

    void SetCurrentlyOpenedTemplate(string originalFilePath);

    event EventHandler? TemplatesUpdated;
}
