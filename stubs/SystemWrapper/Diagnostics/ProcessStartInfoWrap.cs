// Stands in for SystemWrapper.Diagnostics.ProcessStartInfoWrap of the SystemWrapper package (assembly SystemWrapper).
using SystemInterface.Diagnostics;

namespace SystemWrapper.Diagnostics
{
    /// <summary>
    /// What a ProcessWrap runs. Arguments start empty, as in System.Diagnostics.ProcessStartInfo.
    /// </summary>
    public class ProcessStartInfoWrap : IProcessStartInfo
    {
        public string Arguments { get; set; } = string.Empty;

        public string FileName { get; set; } = string.Empty;

        public bool UseShellExecute { get; set; }
    }
}
