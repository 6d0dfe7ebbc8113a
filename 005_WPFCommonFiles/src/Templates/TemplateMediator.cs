using System;

namespace WPFCommonFiles.Templates;

/// <summary>
/// Passes the news that templates were saved, renamed, deleted or downloaded on to the
/// template list.
/// </summary>
public class TemplateMediator : ITemplateMediator
{
    public event EventHandler<TemplateDownloadedEventArgs>? TemplateDownloaded;
    public event EventHandler? TemplatesChanged;

    public void NotifyTemplatesChanged()
    {
        TemplatesChanged?.Invoke(this, EventArgs.Empty);
    }

    public void NotifyTemplateDownloaded(string templateName, Guid downloadId)
    {
        TemplateDownloaded?.Invoke(this, new TemplateDownloadedEventArgs(templateName, downloadId));
    }
}
