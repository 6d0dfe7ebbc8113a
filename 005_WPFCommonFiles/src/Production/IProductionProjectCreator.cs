/*
 * Builds a ProjectInternal for production, either from a file name or from project JSON text.
 */
using ObsaDex.Luma;

namespace WPFCommonFiles.Production
{
    public interface IProductionProjectCreator
    {
        ProjectInternal CreateProjectForProduction(string fileName);
        ProjectInternal CreateProjectFromProjectJson(string projectJson);
    }
}
