/*
 * Packs project and template directories into archive files through the file zipper. A project
 * export first writes the project file into the temporary project directory and then zips that
 * whole directory. A template export zips the template folder as it is. A package export names the
 * archive after the template's stored name with a .camtemplate extension.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using NeverTranslateNS;
using SharedManagedTypes.IOHelpers;
using SharedManagedTypes.Zip;
using SystemInterface.IO;
using SystemWrapper.IO;
using ObsaDex.ExtensibilityFramework;
using WPFCommonFiles;
using WPFCommonFiles.FileAccessor;
using WPFCommonFiles.Templates;

namespace WPFCamtasia.Project
{
    [ConfigurationPlugin]
    public class ProjectZipper : IProjectZipper
    {
        private readonly IFile _fileWrapper;
        private readonly IFileZipper _fileZipper;
        private readonly ISourcePathModifiedProjectSaver _sourcePathModifiedProjectSaver;
        private readonly HandleProjectCorruptedOnSaveFunction _handleCorruptProjectOnSaveAction;
        private readonly IFileAccessor<TemplateSerializationData> _jsonFileAccessor;
        private readonly IDirectory _directory;
        private readonly ITemplateModifier _templateModifier;

        public ProjectZipper(IFile fileWrapper, IFileZipper fileZipper, ISourcePathModifiedProjectSaver sourcePathModifiedProjectSaver, 
            HandleProjectCorruptedOnSaveFunction handleCorruptProjectOnSaveAction, IFileAccessor<TemplateSerializationData> jsonFileAccessor, 
            IDirectory directory, ITemplateModifier templateModifier)
        {
            _fileWrapper = fileWrapper ?? throw new ArgumentNullException(nameof(fileWrapper));
            _fileZipper = fileZipper ?? throw new ArgumentNullException(nameof(fileZipper));
            _sourcePathModifiedProjectSaver = sourcePathModifiedProjectSaver ?? throw new ArgumentNullException(nameof(sourcePathModifiedProjectSaver));
            _handleCorruptProjectOnSaveAction = handleCorruptProjectOnSaveAction ?? throw new ArgumentNullException(nameof(handleCorruptProjectOnSaveAction));
            _jsonFileAccessor = jsonFileAccessor ?? throw new ArgumentNullException(nameof(jsonFileAccessor));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _templateModifier = templateModifier ?? throw new ArgumentNullException(nameof(templateModifier));
        }

        public async Task ExportProjectAsync(IDirectoryInfo temporaryProjectDirectoryInfo, string destinationFileName, bool shouldIncludeAllMedia, IProgress<double> progress)
        {
            // The project file is named after the destination archive. Example: temporary folder
            // "C:\tmp\x" and destination "C:\out\Demo.zip" give "C:\tmp\x\Demo.tscproj".
            string projectFilePath = GetDestinationProjectFullPath(temporaryProjectDirectoryInfo.FullName, destinationFileName, ".tscproj");
            // The project is saved before zipping so the archive holds the project file.
            // CopySourcePath is passed as the callback for copying source files into the temporary
            // directory.
            _sourcePathModifiedProjectSaver.Save(shouldIncludeAllMedia, projectFilePath, temporaryProjectDirectoryInfo.FullName, _handleCorruptProjectOnSaveAction, CopySourcePath);

            await _fileZipper.CreateFromDirectoryAsync(temporaryProjectDirectoryInfo, destinationFileName, progress);
        }

        public async Task ExportTemplateAsync(IDirectoryInfo templateDirectoryInfo, string destinationFilePath, IProgress<double> progress)
        {
            await _fileZipper.CreateFromDirectoryAsync(templateDirectoryInfo, destinationFilePath, progress);
        }

        public async Task ExportPackageTemplateAsync(string templateDirectory, string destinationDirectory, IProgress<double> progress)
        {
            // Creates the destination folder if needed and uses the returned info for its full
            // path.
            IDirectoryInfo templatesFolder = _directory.CreateDirectory(destinationDirectory);
            TemplateSerializationData templateInfo = _templateModifier.GetTemplateInfo(templateDirectory);
            // Example: a template named "Intro" exported to "C:\out" becomes
            // "C:\out\Intro.camtemplate".
            var destinationFileName = Path.Combine(templatesFolder.FullName, templateInfo.Name + ".camtemplate");

            await _fileZipper.CreateFromDirectoryAsync(new DirectoryInfoWrap(templateDirectory), destinationFileName, progress);
        }

        private string GetDestinationProjectFullPath(string folder, string destinationFileName, string extension)
        {
            string projectName = NeverTranslateClass.NeverTranslate(Path.GetFileNameWithoutExtension(destinationFileName) + extension);
            return Path.Combine(folder, projectName);
        }

        private string CopySourcePath(string sourceFilePath, string destinationFilePath)
        {
            _fileWrapper.Copy(sourceFilePath, destinationFilePath);
            // Resets the copy's attributes to Normal, which clears flags such as read-only carried
            // over from the source.
            _fileWrapper.SetAttributes(destinationFilePath, FileAttributes.Normal);

            // The callback returns just the file name, not the full path.
            return Path.GetFileName(destinationFilePath);
        }
    }
}
