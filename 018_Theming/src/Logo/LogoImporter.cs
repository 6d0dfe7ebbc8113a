/*
 * Imports a logo image for a theme. Validation is delegated to an injected validator delegate.
 * Copying places the file in a new subfolder, named by a fresh GUID string, beneath the theme path
 * provider's folder, so logos with the same file name land in separate folders. Any failure during
 * the copy surfaces as a LogoFailedToBeAddedException.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using SharedManagedTypes;
using SharedManagedTypes.IOHelpers;
using SystemInterface.IO;

namespace Theming.Logo
{
    public class LogoImporter : ILogoImporter
    {
        private readonly IGuidHelper _guidHelper;
        private readonly IDirectory _directory;
        private readonly IFile _file;
        private readonly LogoValidatorFunction _logoValidatorFunction;
        private readonly IThemePathProvider _themePathProvider;

        public LogoImporter(IGuidHelper guidHelper, IDirectory directory, IFile file, LogoValidatorFunction logoValidatorFunction,IThemePathProvider themePathProvider)
        {
            _guidHelper = guidHelper ?? throw new ArgumentNullException(nameof(guidHelper));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _logoValidatorFunction = logoValidatorFunction ?? throw new ArgumentNullException(nameof(logoValidatorFunction));
            _themePathProvider = themePathProvider ?? throw new ArgumentNullException(nameof(themePathProvider));
        }

        public bool ValidateLogoFile(string filePath) => _logoValidatorFunction(filePath);

        /// <summary>
        /// Returns the full path of the copied file: source C:\a\logo.png with folder T and new id
        /// G gives T\G\logo.png. Any exception from path building, folder creation or copying is
        /// rethrown as LogoFailedToBeAddedException, which carries only the original message.
        /// </summary>
        public async Task<string> CopyLogoToThemingDirectory(string filePath)
        {
            try
            {
                var destinationPath = Path.Combine(_themePathProvider.FilePath, _guidHelper.GetNewGUIDAsString());
                _directory.CreateDirectory(destinationPath);
                var logoDestinationPath = Path.Combine(destinationPath, Path.GetFileName(filePath));
                await _file.CopyAsync(filePath, logoDestinationPath);
                return logoDestinationPath;
            }
            catch (Exception ex)
            {
                throw new LogoFailedToBeAddedException(ex.Message);
            }
        }
    }
}
