namespace WPFCommonFiles.Templates;

/// <summary>
/// A template found in the templates folder: its display name and where its folder, project and
/// preview image are.
/// </summary>
public class TemplateData
{
    public string TemplateDisplayName { get; set; }

    public string TemplateDirectory { get; set; }

    public string TemplateProjectFullPath { get; set; }

    public string TemplatePreviewFileFullPath { get; set; }
}
