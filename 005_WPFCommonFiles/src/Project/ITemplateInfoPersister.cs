/*
 * Reads and saves TemplateSerializationData at a template data file path given by the caller.
 */
using WPFCommonFiles.Templates;

namespace WPFCommonFiles.Project;

public interface ITemplateInfoPersister
{
    TemplateSerializationData ReadTemplateInfo(string templateDataFile);
    void SaveTemplateInfo(TemplateSerializationData templateData, string templateDataFile);
}
