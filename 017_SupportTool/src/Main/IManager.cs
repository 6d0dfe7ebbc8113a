/*
 * Steps of one collection run, called in order from workspace creation through cleanup.
 */
namespace SupportTool.Main
{
    interface IManager
    {
        void CreateTempWorkspace();
        void CollectFiles();
        void CollectLicensingFiles();
        void ZipWorkspace();
        SendResult SendFiles(ISender sender);
        void CleanUp();
    }
}
