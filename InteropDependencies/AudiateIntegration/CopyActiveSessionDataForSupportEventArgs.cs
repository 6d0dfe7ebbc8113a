using System;
using System.Collections.Generic;

namespace InteropDependencies.AudiateIntegration
{
    /// <summary>
    /// Raised when support asks for a copy of the active session's data.
    /// </summary>
    public class CopyActiveSessionDataForSupportEventArgs : EventArgs
    {
        /// <summary>
        /// The ids of the linked sessions that are active.
        /// </summary>
        public IEnumerable<string> SessionIDs { get; set; }
    }
}
