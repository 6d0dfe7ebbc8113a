/*
 * Asynchronously returns sizes as long values for a project file and for a template folder.
 */
using System.Threading.Tasks;

namespace WPFCommonFiles.Services;

public interface IProjectFileSizeCalculator
{
    Task<long> GetProjectFileSizeAsync(string tscprojectFilePath);

    Task<long> GetTemplateFolderSizeAsync(string templateFolderPath);
}
