/*
 * Event data carrying a single integer controller height, assigned through its property after
 * construction.
 */
using System;

namespace InteropDependencies.Nuevo
{
    public class UpdateControllerHeightEventArgs : EventArgs
    {
        public int ControllerHeight { get; set; }

        public UpdateControllerHeightEventArgs()
        {
            
        }
    }
}
