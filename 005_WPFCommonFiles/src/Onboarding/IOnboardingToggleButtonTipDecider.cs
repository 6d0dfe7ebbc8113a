/*
 * Receives two user events that bear on onboarding toggle-button tips.
 */
namespace WPFCommonFiles.Onboarding
{
    public interface IOnboardingToggleButtonTipDecider
    {
        void AddedMediaFromRecorder();
        void OpenedTSCProjZip();
    }
}
