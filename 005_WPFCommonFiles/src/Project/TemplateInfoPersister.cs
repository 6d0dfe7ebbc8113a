/*
 * Reads and writes template data through an injected file accessor. Reading passes
 * TemplateDefines.Version to the accessor along with the path, while writing passes only the data
 * and the path. The class adds nothing else, so missing files and errors are handled however the
 * accessor handles them.
 */
using System;
using WPFCommonFiles.FileAccessor;
using WPFCommonFiles.Templates;

namespace WPFCommonFiles.Project
{
    public class TemplateInfoPersister : ITemplateInfoPersister
    {
        private readonly IFileAccessor<TemplateSerializationData> _jsonFileAccessor;

        public TemplateInfoPersister(IFileAccessor<TemplateSerializationData> jsonFileAccessor)
        {
            _jsonFileAccessor = jsonFileAccessor ?? throw new ArgumentNullException(nameof(jsonFileAccessor));
        }

        public TemplateSerializationData ReadTemplateInfo(string templateDataFile)
        {
            return _jsonFileAccessor.Read(templateDataFile, TemplateDefines.Version);           
        }

        public void SaveTemplateInfo(TemplateSerializationData templateData, string templateDataFile)
        {
            _jsonFileAccessor.Write(templateData, templateDataFile);
        }
    }
}
