/*
 * Saves the current project as a new template in its own GUID-named subdirectory of the templates
 * folder. The templates folder is created if needed, and a display name is chosen that is unique
 * among the available templates. An info file is written to hold the GUID and display name;
 * failures there are ignored. The project is saved through the source-path-modifying saver. That
 * saver relocates each source file into the subdirectory by hard link, or by copy when linking
 * fails. A preview frame is then rendered, and listeners are told the templates changed. A failure
 * in the save or the notify step deletes the subdirectory and throws TemplateSaveFailedException.
 */
using System;
using System.IO;
using System.Linq;
using InteropDependencies.Project;
using WPFCommonFiles.Interfaces;
using SharedManagedTypes;
using SharedManagedTypes.IOHelpers;
using SystemInterface.IO;
using WPFCommonFiles;
using WPFCommonFiles.Templates;
using NeverTranslateNS;
using WPFCommonFiles.Project;

namespace WPFCamtasia.Project
{
    /// <summary>
    ///  Used to save projects.
    /// </summary>
    public class ProjectSaver : IProjectSaver
    {
        private readonly IDirectory _directoryWrap;
        private readonly IHardLink _hardLink;        
        private readonly ISourcePathModifiedProjectSaver _sourcePathModifiedProjectSaver;
        private readonly ITemplateMediator _templateMediator;
        private readonly ITemplatePopulator _templatePopulator;
        private readonly IFile _fileWrap;
        private readonly ITemplatePathProvider _templatePathProvider;
        private readonly IProjectGate _projectGate;
        private readonly ITemplateInfoPersister _templateInfoPersister;
        
        public ProjectSaver(IDirectory directoryWrap, ITemplatePathProvider templatePathProvider, IHardLink hardLink, ISourcePathModifiedProjectSaver sourcePathModifiedProjectSaver, ITemplateMediator templateMediator, ITemplatePopulator templatePopulator, IFile fileWrap, IProjectGate projectGate, ITemplateInfoPersister templateInfoPersister)
        {
            _directoryWrap = directoryWrap ?? throw new ArgumentNullException(nameof(directoryWrap));
            _templatePathProvider = templatePathProvider ?? throw new ArgumentNullException(nameof(templatePathProvider));
            _hardLink = hardLink ?? throw new ArgumentNullException(nameof(hardLink));
            _sourcePathModifiedProjectSaver = sourcePathModifiedProjectSaver ?? throw new ArgumentNullException(nameof(sourcePathModifiedProjectSaver));
            _templateMediator = templateMediator ?? throw new ArgumentNullException(nameof(templateMediator));
            _templatePopulator = templatePopulator ?? throw new ArgumentNullException(nameof(templatePopulator));
            _fileWrap = fileWrap ?? throw new ArgumentNullException(nameof(fileWrap));
            _projectGate = projectGate ?? throw new ArgumentNullException(nameof(projectGate));
            _templateInfoPersister = templateInfoPersister ?? throw new ArgumentNullException(nameof(templateInfoPersister));
        }
        
        public void SaveProjectAsTemplate(string templateName)
        {
            // This ensures that the root templates folder exists before any path inside it is
            // used.
            CreateTemplatesFolder(_templatePathProvider.FilePath);
            Guid templateId = Guid.NewGuid();
            // Directory name uses just the guid since file names are limited to 255 characters
            // instead of having "{guid}-{Template Display Name}", just keep the display name inside the directory.
            string templateSubDirectory = Path.Combine(_templatePathProvider.FilePath, templateId.ToString());
            // The unique name is computed outside the try block, so a failure here throws as-is
            // and nothing is cleaned up.
            string uniqueTemplateName = GetUniqueTemplateName(templateName);
            try
            {
                WriteTemplateInfo(templateId, templateSubDirectory, uniqueTemplateName);
                // The project file is named after the GUID, for example "<guid>.tsctemplate"
                // inside the "<guid>" subdirectory.
                SaveTemplate(templateSubDirectory, templateId + ".tsctemplate");
                _templateMediator.NotifyTemplatesChanged();
            }
            catch
            {
                // The subdirectory is deleted recursively. The original exception is replaced by
                // TemplateSaveFailedException and is not attached to it. If Delete throws, that
                // exception escapes instead.
                _directoryWrap.Delete(templateSubDirectory, true);
                throw new TemplateSaveFailedException(NeverTranslateClass.NeverTranslate("Template could not be saved"));
            }
        }

        /// <summary>
        /// Create the templates directory if needed.
        /// </summary>
        /// <param name="templatesFolder">templates' directory path</param>
        private void CreateTemplatesFolder(string templatesFolder)
        {
            // An existing folder is left as it is.
            if (_directoryWrap.Exists(templatesFolder) == false)
            {
                _directoryWrap.CreateDirectory(templatesFolder);
            }
        }

        private string GetUniqueTemplateName(string templateName)
        {
            var nameCollection =
                _templatePopulator.AvailableTemplates.Select(t => t.TemplateDisplayName);

            // Uniqueness is checked only against the display names of the templates currently
            // known to the populator.
            return UniqueNameFromCollectionGenerator.GetUniqueName(templateName, nameCollection);
        }

        /// <summary>
        /// Write Template Name and Guid inside the template
        /// </summary>
        /// <param name="templateId">The Guid of the Template to set</param>
        /// <param name="templateSubDirectory">the subdirectory where the template pieces will be saved</param>
        /// <param name="templateName">The Display Name of the Template to set</param>
        private void WriteTemplateInfo(Guid templateId, string templateSubDirectory, string templateName)
        {
            // The creation time is the local time, taken from DateTime.Now.
            var info = new TemplateSerializationData(templateId,TemplateDefines.Version, templateName, DateTime.Now);
            try
            {
                // The info file sits inside the template subdirectory. Any exception is swallowed,
                // so the template is still saved without it.
                _templateInfoPersister.SaveTemplateInfo(info,
                    Path.Combine(templateSubDirectory,TemplateDefines.TemplateInfoFile));
            }
            catch
            {
                //Probably a file in the way etc. - ignore.
            }
        }

        private void SaveTemplate(string templateSubfolder, string templateFileName)
        {
            // new path of the project
            string filename = Path.Combine(templateSubfolder, templateFileName);
            
            // Corrupted-project handling always answers false. Each source file is passed to
            // HardLinkSourceFile, and the path it returns is used in the saved template.
            _sourcePathModifiedProjectSaver.Save(
                isSave: false,
                fileName: filename,
                projectFileFolder: templateSubfolder,
                handleProjectCorrupted: () => false,
                modifySourceFilePath: HardLinkSourceFile);

            // The preview is named after the project file's base name plus TemplatePreviewFileName
            // and is placed beside it, for example "<guid>" followed by that suffix.
            string previewFile = Path.GetFileNameWithoutExtension(filename) + TemplateDefines.TemplatePreviewFileName;
            string previewPath = Path.Combine(Path.GetDirectoryName(filename), previewFile);
            // The preview is rendered at TemplateThumbnailWidth by TemplateThumbnailHeight.
            _projectGate.SaveProjectFrame(filename, previewPath, TemplateDefines.TemplateThumbnailWidth,
                TemplateDefines.TemplateThumbnailHeight);
        }

        /// <summary>
        /// A hard link is tried first, with a copy as the fallback. The destination path is
        /// returned whichever route succeeded.
        /// </summary>
        private string HardLinkSourceFile(string sourceFile, string destinationFilePath)
        {
            try
            {
                if (!_hardLink.CreateHardLink(destinationFilePath, sourceFile)) // HARD LINK
                {
                    // A false return from CreateHardLink falls back to a plain copy.
                    _fileWrap.Copy(sourceFile, destinationFilePath); // COPY
                }
            }
            catch
            {
                // An exception from linking also falls back to a copy. A failure in this copy is
                // not caught inside this method.
                _fileWrap.Copy(sourceFile, destinationFilePath);
            }

            return destinationFilePath;
        }
    }

}
