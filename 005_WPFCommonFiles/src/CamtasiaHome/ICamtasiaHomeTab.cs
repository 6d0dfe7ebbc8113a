/*
 * Declares a home tab's title, badge state, automation id and ID, and a hook run when switching to
 * it.
 */
namespace WPFCommonFiles.CamtasiaHome
{
    public interface ICamtasiaHomeTab
    {
        bool IsBadgeVisible { get; }
        string Title { get; }
        string AutomationId { get; }
        HomeTabID ID { get; }
        void OnSwitchingToTab();
    }
}
