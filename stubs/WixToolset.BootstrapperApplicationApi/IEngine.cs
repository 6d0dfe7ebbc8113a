// Stand-in for the WiX bootstrapper application API: the engine as the application sees it.
using System;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// The engine: its variables, its log, and the detect, plan and apply steps it runs on its own
    /// thread, answering through the application's callbacks.
    /// </summary>
    public interface IEngine
    {
        bool ContainsVariable(string name);

        string GetVariableString(string name);

        /// <summary>
        /// Sets a string variable; a formatted one has its [Variable] references expanded when read.
        /// </summary>
        void SetVariableString(string name, string value, bool formatted);

        /// <summary>
        /// Replaces each [Name] in the text with the value of that variable.
        /// </summary>
        string FormatString(string format);

        bool EvaluateCondition(string condition);

        void Log(LogLevel level, string message);

        void Detect();

        void Plan(LaunchAction action);

        void Apply(IntPtr hwndParent);

        void Quit(int exitCode);
    }
}
