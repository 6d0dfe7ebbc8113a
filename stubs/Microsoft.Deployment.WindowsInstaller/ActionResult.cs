// Stand-in for the Windows Installer custom action interop: the result a custom action returns.
namespace Microsoft.Deployment.WindowsInstaller
{
    /// <summary>
    /// What a custom action tells the installer; Failure stops the installation.
    /// </summary>
    public enum ActionResult
    {
        Success,
        Failure
    }
}
