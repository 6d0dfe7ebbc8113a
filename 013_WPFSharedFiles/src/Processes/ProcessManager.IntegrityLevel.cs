/*
 * Nested enum listing the integrity levels accepted when a process is launched.
 */
namespace WPFSharedFiles.Processes
{
    public partial class ProcessManager
    {
        public enum IntegrityLevel
        {
            Untrusted = 0,
            Protected = 1,
            Elevated = 2
        }
    }
}
