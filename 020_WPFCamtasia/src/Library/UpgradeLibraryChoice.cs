/*
 * The three answers to a library upgrade prompt: now, later or never.
 */
namespace WPFCamtasia.Library
{
    public enum UpgradeLibraryChoice {UpgradeNow, UpgradeLater, UpgradeNever }
}
