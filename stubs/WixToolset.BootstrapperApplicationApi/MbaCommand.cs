// Stand-in for the WiX bootstrapper application API: the parsed command line of the bundle.
using System.Collections.Generic;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// The command line split into NAME=VALUE variables and the arguments that are none.
    /// </summary>
    public class MbaCommand
    {
        internal MbaCommand(KeyValuePair<string, string>[] variables, string[] unknownCommandLineArgs)
        {
            Variables = variables;
            UnknownCommandLineArgs = unknownCommandLineArgs;
        }

        public KeyValuePair<string, string>[] Variables { get; }

        public string[] UnknownCommandLineArgs { get; }

        /// <summary>
        /// Sets in the engine each variable of the command line that the bundle lets the command
        /// line override; the others are left alone.
        /// </summary>
        public void SetOverridableVariables(OverridableVariables overridableVariables, IEngine engine)
        {
            foreach (var variable in Variables)
            {
                if (overridableVariables.Names.Contains(variable.Key))
                {
                    engine.SetVariableString(variable.Key, variable.Value, false);
                }
            }
        }
    }
}
