using System.Net.NetworkInformation;

namespace Identity.Product.UI.Utils
{
    /// <summary>
    /// Whether this machine has a network connection at all; no server is contacted.
    /// </summary>
    public static class Connection
    {
        public static bool Available()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
