/*
 * Template operations by path; GetTemplateInfo may return null, and RenameTemplate and
 * MakeTemplateNameUnique each return the resulting name string.
 */
namespace WPFCommonFiles.Templates;

public interface ITemplateModifier
{
    void DeleteTemplate(string templateFileFullPath);

    TemplateSerializationData? GetTemplateInfo(string templateDirectory);

    string RenameTemplate(string templateFileFullPath, string suggestedNewTemplateName);

    string MakeTemplateNameUnique(string templateDirectory, string templateName);

    void UpdateLastUsedDate(string templateFile);
}
