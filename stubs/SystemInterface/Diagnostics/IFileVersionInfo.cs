// Stands in for SystemInterface.Diagnostics.IFileVersionInfo of the SystemWrapper package (assembly SystemInterface).
namespace SystemInterface.Diagnostics
{
    /// <summary>
    /// The version information of a file, as System.Diagnostics.FileVersionInfo. No member is called.
    /// </summary>
    public interface IFileVersionInfo
    {
    }
}
