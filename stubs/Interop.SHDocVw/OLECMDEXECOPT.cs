// Stand-in for the web browser control interop: how a browser command treats the user.
namespace SHDocVw
{
    /// <summary>
    /// Whether a command may ask the user; the number is the one of the Windows SDK.
    /// </summary>
    public enum OLECMDEXECOPT
    {
        OLECMDEXECOPT_DONTPROMPTUSER = 2
    }
}
