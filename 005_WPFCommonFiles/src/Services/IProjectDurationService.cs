/*
 * Asynchronously returns a project file's duration as a string, not a number.
 */
using System.Threading.Tasks;

namespace WPFCommonFiles.Services
{
    public interface IProjectDurationService
    {
        Task<string> GetDurationForProjectAsync(string projectFile);
    }
}
