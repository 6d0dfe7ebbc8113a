/*
 * Each Notify call matches an event: NotifyTemplatesChanged with TemplatesChanged, and
 * NotifyTemplateDownloaded with TemplateDownloaded, which carries a name and download ID.
 */
using System;

namespace WPFCommonFiles.Templates;

public interface ITemplateMediator
{
    event EventHandler<TemplateDownloadedEventArgs>? TemplateDownloaded;
    event EventHandler? TemplatesChanged;
    
    void NotifyTemplatesChanged();
    void NotifyTemplateDownloaded(string templateName, Guid downloadId);
}
