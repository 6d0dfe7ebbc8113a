/*
 * Checks candidate logo files and copies accepted ones into the theming area. Validation is handed
 * straight to the injected validator function. The copy step places the file in a newly created
 * folder under the theme path and returns the destination path. Callers are expected to validate
 * first and then copy. Any failure during folder creation or copying reaches them as a single
 * LogoFailedToBeAddedException.
 */
#nullable enable
using System;
using System.IO;
using System.Threading.Tasks;
using SharedManagedTypes;
using SharedManagedTypes.IOHelpers;
using SystemInterface.IO;
using Theming.Logo;

namespace Theming.Logo
{
    public class LogoImporter : ILogoImporter
    {
        private readonly IGuidHelper _guidHelper;
        private readonly IDirectory _directory;
        private readonly IFile _file;
        private readonly LogoValidatorFunction _logoValidatorFunction;
        private readonly IThemePathProvider _themePathProvider;

        public LogoImporter(
            IGuidHelper guidHelper,
            IDirectory directory,
            IFile file,
            LogoValidatorFunction logoValidatorFunction,
            IThemePathProvider themePathProvider)
        {
            _guidHelper = guidHelper ?? throw new ArgumentNullException(nameof(guidHelper));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _logoValidatorFunction = logoValidatorFunction ?? throw new ArgumentNullException(nameof(logoValidatorFunction));
            _themePathProvider = themePathProvider ?? throw new ArgumentNullException(nameof(themePathProvider));
        }

        public bool ValidateLogoFile(string filePath)
        {
            // The result is whatever the delegate returns. This class adds no checks of its own.
            return _logoValidatorFunction(filePath);
        }

        public async Task<string> CopyLogoToThemingDirectoryAsync(string filePath)
        {
            try
            {
                // Create a new folder named with a new GUID, then copy the file into it
                var themeFolderPath = Path.Combine(_themePathProvider.FilePath, _guidHelper.GetNewGUIDAsString());
                _directory.CreateDirectory(themeFolderPath);
                // Only the file name is kept from the source path. Example: a source of
                // C:\pics\brand.png, theme path T and GUID g give T\g\brand.png. Because each logo
                // gets its own GUID folder, two logos with the same file name never overwrite each
                // other.
                var logoDestinationPath = Path.Combine(themeFolderPath, Path.GetFileName(filePath));
                await _file.CopyAsync(filePath, logoDestinationPath);
                return logoDestinationPath;
            }
            catch (Exception ex)
            {
                // Directory, path and copy errors all surface as this one type, carrying only the
                // original message text. That lets callers catch a single exception.
                throw new LogoFailedToBeAddedException(ex.Message);
            }
        }
    }
}
