/*
 * Validates a logo file path and asynchronously copies the logo into the theming directory,
 * returning a path string.
 */
using System.Threading.Tasks;

namespace Theming.Logo
{
    public interface ILogoImporter
    {
        bool ValidateLogoFile(string filePath);
        Task<string> CopyLogoToThemingDirectory(string filePath);
    }
}
