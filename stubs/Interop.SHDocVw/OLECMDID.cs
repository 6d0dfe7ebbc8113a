// Stand-in for the web browser control interop: the ids of commands a browser runs.
namespace SHDocVw
{
    /// <summary>
    /// A command for <see cref="IWebBrowser2.ExecWB"/>; the number is the one of the Windows SDK.
    /// </summary>
    public enum OLECMDID
    {
        OLECMDID_OPTICAL_ZOOM = 63
    }
}
