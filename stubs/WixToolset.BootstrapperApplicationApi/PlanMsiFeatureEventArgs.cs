// Stand-in for the WiX bootstrapper application API: arguments of an engine callback.
using System;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// Raised for each feature of an MSI package while planning; State is the requested state.
    /// </summary>
    public class PlanMsiFeatureEventArgs : EventArgs
    {
        internal PlanMsiFeatureEventArgs(string packageId, string featureId, FeatureState state)
        {
            PackageId = packageId;
            FeatureId = featureId;
            State = state;
        }

        public string PackageId { get; }
        public string FeatureId { get; }
        public FeatureState State { get; set; }
    }
}
