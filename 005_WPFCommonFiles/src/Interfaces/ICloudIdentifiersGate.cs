/*
 * Supplies the cloud client ID and client secret as strings.
 */
namespace WPFCommonFiles.Interfaces
{
    public interface ICloudIdentifiersGate
    {
        string GetClientID();
        string GetClientSecret();
    }
}
