/*
 * Event data with no payload; raising the event is itself the update request.
 */
using System;

namespace InteropDependencies.Nuevo
{
    public class RequestNuevoUIUpdateEventArgs : EventArgs
    {
        public RequestNuevoUIUpdateEventArgs()
        {
        }
    }
}
