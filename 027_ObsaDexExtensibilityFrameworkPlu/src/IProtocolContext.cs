using System;

namespace ObsaDex.ExtensibilityFramework.Plugins
{
    /// <summary>
    /// The host's protocol links as a plug-in sees them: each link addressed to plug-ins is handed
    /// on through ProtocolStringReceived.
    /// </summary>
    public interface IProtocolContext : IAppContext
    {
        event EventHandler<ProtocolEventArgs> ProtocolStringReceived;
    }
}
