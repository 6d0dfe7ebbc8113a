using System;

namespace InteropDependencies.AssetService
{
    /// <summary>
    /// Gate through which managed code tells the engine about its queries to the asset service.
    /// </summary>
    public interface IAssetServiceGate
    {
        /// <summary>
        /// Reports one request: its address, the data sent (empty for none) and the response text.
        /// </summary>
        void ReportAssetNetworkQuery(Uri url, string requestData, string responseContent);
    }
}
