/*
 * Holds compile-time string constants naming the company and product, plus the current version.
 */
namespace TorroTro.Properties
{
    class VersionConstants
    {
        public const string CompanyName = "ObsaDex Corporation";

        public const string ProductName = "TorroTro";

        public const string CurrentVersion = "100.0.0.13551";
    }
}
