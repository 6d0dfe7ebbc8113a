/*
 * Two separate flags for showing licensed and unlicensed UI items.
 */
namespace WPFCommonFiles.License
{
    public interface ILicenseStateViewModel
    {
        bool ShowLicensedItems { get; }
        bool ShowUnlicensedItems { get; }
    }
}
