/*
 * Declares a trial watermark check and a content redirect URL lookup.
 */
namespace WPFCommonFiles.Interfaces
{
    public interface ITrialWatermarkGate
    {
        bool ShouldUseTrialWatermark();

        string GetContentRedirectUrl();
    }
}
