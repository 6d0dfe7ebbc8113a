// Stands in for SystemInterface.Diagnostics.IProcess of the SystemWrapper package (assembly SystemInterface).
namespace SystemInterface.Diagnostics
{
    /// <summary>
    /// A process to start, as System.Diagnostics.Process. Initialize makes a new process, StartInfo
    /// says what it runs, Start runs it.
    /// </summary>
    public interface IProcess
    {
        IProcessStartInfo StartInfo { get; set; }

        void Initialize();

        bool Start();
    }
}
