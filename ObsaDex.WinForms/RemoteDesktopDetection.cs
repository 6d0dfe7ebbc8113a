using System.Windows.Forms;

namespace ObsaDex.WinForms
{
    /// <summary>
    /// Whether this session runs over Remote Desktop, as Windows Forms reports it.
    /// </summary>
    public static class RemoteDesktopDetection
    {
        /// <summary>
        /// True in a Remote Desktop (terminal server) session.
        /// </summary>
        public static bool IsRemoteDesktop()
        {
            return SystemInformation.TerminalServerSession;
        }
    }
}
