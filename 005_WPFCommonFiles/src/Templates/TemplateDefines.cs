using System;

namespace WPFCommonFiles.Templates;

/// <summary>
/// The file names, thumbnail size and info-file version that template saving, reading and
/// listing share.
/// </summary>
public static class TemplateDefines
{
    /// <summary>
    /// The info file beside each template's project, in the template's own folder.
    /// </summary>
    public const string TemplateInfoFile = "TemplateInfo.json";

    /// <summary>
    /// Appended to the project's file name without extension to name its preview image.
    /// </summary>
    public const string TemplatePreviewFileName = "_preview.png";

    public const string TemplateNoThumbnailResourcePath = "pack://application:,,,/WPFCommonFiles;component/Resources/TemplateNoThumbnail.png";

    public const double TemplateThumbnailWidth = 320;

    public const double TemplateThumbnailHeight = 180;

    /// <summary>
    /// A new Version instance is built on each read, so compare with equality, not by reference.
    /// </summary>
    public static Version Version => new Version(1, 0, 0);
}
