// Stand-in for the WiX v3 bootstrapper core: the command the bundle was started with.
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// The action and display level the bundle was started with, and its own command-line arguments.
    /// </summary>
    public class Command
    {
        private readonly string[] _arguments;

        public Command(LaunchAction action, Display display, params string[] arguments)
        {
            Action = action;
            Display = display;
            _arguments = arguments ?? new string[0];
        }

        public LaunchAction Action { get; }

        public Display Display { get; }

        public string[] GetCommandLineArgs()
        {
            return (string[])_arguments.Clone();
        }
    }
}
