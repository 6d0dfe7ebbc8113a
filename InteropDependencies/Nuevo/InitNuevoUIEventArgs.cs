/*
 * Event data for initialising a UI: a display mode plus restriction and value bundles, both
 * created in the constructor so they start non-null.
 */
using System;

namespace InteropDependencies.Nuevo
{
    public class InitNuevoUIEventArgs : EventArgs
    {
        public NuevoDisplayMode DisplayMode { get; set; }
        public NuevoRestrictionBundle RestrictionBundle { get; set; }
        public NuevoValueBundle ValueBundle { get; set; }

        public InitNuevoUIEventArgs()
        {
            RestrictionBundle = new NuevoRestrictionBundle();
            ValueBundle = new NuevoValueBundle();
        }
    }
}
