// Stands in for SystemInterface.Diagnostics.IProcessStartInfo of the SystemWrapper package (assembly SystemInterface).
namespace SystemInterface.Diagnostics
{
    /// <summary>
    /// What a process runs, as System.Diagnostics.ProcessStartInfo.
    /// </summary>
    public interface IProcessStartInfo
    {
        string Arguments { get; set; }

        string FileName { get; set; }

        bool UseShellExecute { get; set; }
    }
}
