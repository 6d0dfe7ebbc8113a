using System;

namespace ObsaDex.ExtensibilityFramework.Plugins
{
    /// <summary>
    /// A protocol link, whole, as the host received it.
    /// </summary>
    public class ProtocolEventArgs : EventArgs
    {
        public ProtocolEventArgs(string protocolString)
        {
            ProtocolString = protocolString;
        }

        public string ProtocolString { get; }
    }
}
