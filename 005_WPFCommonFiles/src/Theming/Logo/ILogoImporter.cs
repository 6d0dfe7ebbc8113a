/*
 * Declares a true-or-false check on a logo file path and an asynchronous step that takes a path
 * and yields a string.
 */
namespace Theming.Logo;

using System.Threading.Tasks;

public interface ILogoImporter
{
    bool ValidateLogoFile(string filePath);

    Task<string> CopyLogoToThemingDirectoryAsync(string filePath);
}
