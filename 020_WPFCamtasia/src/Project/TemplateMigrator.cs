/*
 * Moves template folders into the current template path from a source path that
 * MigrationPathModifier derives from it. Migrate returns early when the source holds nothing, then
 * visits each source subfolder and each file inside it. Files with a ".tsctemplate" extension, and
 * the template info file, are copied, while other files are hard-linked. Failures are logged at
 * the run, folder and file level, so one failure doesn't stop the remaining items.
 */
using System;
using System.IO;
using NeverTranslateNS;
using SharedManagedTypes.IOHelpers;
using SharedManagedTypes.UserDataMigration;
using WPFCommonFiles.Templates;
using SharedManagedTypes.Logging;
using IFileWrap = SystemInterface.IO.IFile;
using IDirectoryWrap = SystemInterface.IO.IDirectory;
using IHardLink = WPFCamtasia.IHardLink;

namespace WPFCamtasia.Project
{
    public class TemplateMigrator : ITemplateMigrator, IUserDataMigrator
    {
        /// <summary>
        /// All five dependencies are required, and a null argument throws ArgumentNullException.
        /// </summary>
        public TemplateMigrator(IDirectoryWrap directoryWrap, IFileWrap fileWrap, ITemplatePathProvider templatePathProvider, IErrorLogger errorLogger, IHardLink hardLink)
        {
            _directoryWrap = directoryWrap ?? throw new ArgumentNullException("directoryWrap");
            _fileWrap = fileWrap ?? throw new ArgumentNullException("fileWrap");
            _templatePathProvider = templatePathProvider ?? throw new ArgumentNullException("templatePathProvider");
            _errorLogger = errorLogger ?? throw new ArgumentNullException("errorLogger");
            _hardLink = hardLink ?? throw new ArgumentNullException("hardLink");
        }

        public void Migrate()
        {
            var destinationPath = _templatePathProvider.FilePath;
            var sourcePath = MigrationPathModifier.ChangeVersionlessPathToV25Path(destinationPath);

            // A missing or empty source means there is nothing to migrate, and no destination
            // directory is created.
            if (!_directoryWrap.ContainsDirectoriesOrFiles(sourcePath))
            {
                return;
            }

            MigrateTemplateFiles(sourcePath, destinationPath);
        }

        void MigrateTemplateFiles(string source, string destination)
        {
            try
            {
                // The outer try covers creating the destination and listing the source, so if
                // either throws, no template is migrated and only one error is logged.
                _directoryWrap.CreateDirectory(destination);

                var templateFolders = _directoryWrap.GetDirectories(source);

                foreach (var templateFolder in templateFolders)
                {
                    try
                    {
                        // A per-folder catch lets the remaining templates migrate when one fails.
                        MigrateTemplate(destination, templateFolder);
                    }
                    catch (Exception e)
                    {
                        _errorLogger.LogError(NeverTranslateClass.NeverTranslate("Something went wrong trying to migrate template directory " + templateFolder));
                        _errorLogger.LogException(e);
                    }
                }
            }
            catch (Exception e)
            {
                _errorLogger.LogError(NeverTranslateClass.NeverTranslate("Something went wrong trying to create template directory " + destination + " for migration"));
                _errorLogger.LogException(e);
            }
        }

        void MigrateTemplate(string destination, string templateFolder)
        {
            // Despite its name, this is the target folder inside the destination, so a source
            // folder "Foo" maps to destination\Foo.
            var sourceTemplateFolder = Path.Combine(destination, new DirectoryInfo(templateFolder).Name);
            // An existing target folder skips the whole template, so files that failed on an
            // earlier run are not retried.
            if (_directoryWrap.Exists(sourceTemplateFolder))
            {
                // If we've migrated this template, it means there was an error migrating one of the files.
                return;
            }

            var destinationTemplateFolder = _directoryWrap.CreateDirectory(sourceTemplateFolder);

            var files = _directoryWrap.GetFiles(templateFolder);

            foreach (var file in files)
            {
                try
                {
                    // A failing file is logged and the rest of the folder still migrates, but the
                    // folder then exists, so later runs skip it.
                    MigrateFile(file, destinationTemplateFolder.FullName);
                }
                catch (Exception e)
                {
                    _errorLogger.LogError(NeverTranslateClass.NeverTranslate("Something went wrong trying to create migrate file " + file));
                    _errorLogger.LogException(e);
                }
            }
        }

        void MigrateFile(string sourceFile, string destinationFolder)
        {
            var destinationFile = Path.Combine(destinationFolder, Path.GetFileName(sourceFile));
            // Lowercasing makes the match case-insensitive, so ".TSCTEMPLATE" is copied too.
            if (Path.GetExtension(sourceFile).ToLower().Contains(".tsctemplate"))
            {
                _fileWrap.Copy(sourceFile, destinationFile);
                return;
            }

            if (Path.GetFileName(sourceFile) == TemplateDefines.TemplateInfoFile)
            {
                _fileWrap.Copy(sourceFile, destinationFile);
                return;
            }

            // The destination file is passed first and the source second, and the resulting link
            // shares its data with the source file rather than duplicating it.
            _hardLink.CreateHardLink(destinationFile, sourceFile);
        }

        readonly IDirectoryWrap _directoryWrap;
        readonly IFileWrap _fileWrap;
        readonly ITemplatePathProvider _templatePathProvider;
        readonly IErrorLogger _errorLogger;
        readonly IHardLink _hardLink;
    }
}
