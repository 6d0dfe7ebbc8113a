using System.Windows.Forms;

namespace ObsaDex.WinForms
{
    /// <summary>
    /// The machine's power state as Windows Forms reports it.
    /// </summary>
    public static class PowerDetection
    {
        /// <summary>
        /// True when the machine runs on its battery, not on mains power.
        /// </summary>
        public static bool IsOnBattery()
        {
            return SystemInformation.PowerStatus.PowerLineStatus == PowerLineStatus.Offline;
        }
    }
}
