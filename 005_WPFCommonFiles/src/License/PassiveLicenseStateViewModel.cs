/*
 * Inert license state that hides both licensed and unlicensed items.
 */
namespace WPFCommonFiles.License
{
    public class PassiveLicenseStateViewModel : ILicenseStateViewModel
    {
        public bool ShowLicensedItems => false;
        public bool ShowUnlicensedItems => false;
    }
}
