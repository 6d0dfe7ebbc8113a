// Stand-in for the WiX bootstrapper application API: arguments of the first engine callback.
using System;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// Raised once, before Run, with the engine and the command the bundle was started with.
    /// </summary>
    public class CreateEventArgs : EventArgs
    {
        internal CreateEventArgs(IEngine engine, IBootstrapperCommand command)
        {
            Engine = engine;
            Command = command;
        }

        public IEngine Engine { get; }
        public IBootstrapperCommand Command { get; }
    }
}
