/*
 * Supplies two read-only log path strings.
 */
namespace WPFCommonFiles.Logging
{
    public interface ICamtasiaLogPathProvider
    {
        string CamtasiaLogPath { get; }

        string AudiateIntegrationLogPath { get; }
    }
}
