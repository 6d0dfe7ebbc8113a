/*
 * Contract for generating PKCE codes used in OAuth authorization requests.
 */
namespace PluginCommon.Utils
{
    public interface IPkceFactory
    {
        PkceCodes GeneratePkceCodes();
    }
}
