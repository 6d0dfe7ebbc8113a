using System;

namespace WPFCommonFiles.Templates;

/// <summary>
/// A template unpacked from a download: the path of its project and the download's id.
/// </summary>
public class TemplateDownloadedEventArgs : EventArgs
{
    public TemplateDownloadedEventArgs(string templateName, Guid downloadId)
    {
        TemplateName = templateName;
        DownloadId = downloadId;
    }

    public string TemplateName { get; }

    public Guid DownloadId { get; }
}
