// Stand-in for the WiX bootstrapper application API: the command the bundle was started with.
using System.Collections.Generic;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// The command handed to the application by whoever starts the bundle with
    /// <see cref="StandInEngine"/>.
    /// </summary>
    public class BootstrapperCommand : IBootstrapperCommand
    {
        private readonly string[] _arguments;

        public BootstrapperCommand(LaunchAction action, Display display, params string[] arguments)
        {
            Action = action;
            Display = display;
            _arguments = arguments ?? new string[0];
        }

        public LaunchAction Action { get; }

        public Display Display { get; }

        public MbaCommand ParseCommandLine()
        {
            var variables = new List<KeyValuePair<string, string>>();
            var unknown = new List<string>();
            foreach (var argument in _arguments)
            {
                // NAME=VALUE sets a variable; the value may itself hold '='.
                var separator = argument.IndexOf('=');
                if (separator > 0)
                {
                    variables.Add(new KeyValuePair<string, string>(argument.Substring(0, separator), argument.Substring(separator + 1)));
                }
                else
                {
                    unknown.Add(argument);
                }
            }

            return new MbaCommand(variables.ToArray(), unknown.ToArray());
        }
    }
}
