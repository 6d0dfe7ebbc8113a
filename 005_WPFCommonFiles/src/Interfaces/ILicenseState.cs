/*
 * Groups license checks with the actions that close the app or show a dialog.
 */
namespace WPFCommonFiles.Interfaces
{
    public interface ILicenseState
    {
        bool ShouldExit();
        void CloseApp();
        void ShowDialog();
        bool IsRegistrationValid();
    }
}
