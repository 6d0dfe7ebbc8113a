/*
 * Event data holding the new licence plan, fixed when the event is created.
 */
using System;

namespace InteropDependencies.Registration
{
    public class LicensePlanChangedEventArgs : EventArgs
    {
        public LicensePlanChangedEventArgs(LicensePlan licensePlan)
        {
            LicensePlan = licensePlan;
        }

        public LicensePlan LicensePlan { get; }
    }
}
