/*
 * Chooses whether smart player files are exported or hosted ones used.
 */
namespace InteropDependencies.Nuevo
{
    public enum HostedSmartPlayerType
    {
        ExportSmartPlayerFiles,

        UseHostedSmartPlayerFiles
    }
}
