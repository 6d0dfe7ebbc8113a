/*
 * Holds edition-wide settings as static values: an edition language that always yields null, a
 * numeric key source, a licensing flag, two resource key names and a feature switch.
 */
using System.Globalization;

namespace EditionConstantsCS
{
  public static class EditionConstants
  {
    public static CultureInfo EditionLanguage => null;

    public static readonly int EditionKeySource = 0;
    public static readonly bool UseNalpeironLicensing = true;

    public static readonly string ActivationUrlResourceKey = "IDS_Licensing_OfflineActivation_Url";
    public static readonly string DeactivationUrlResourceKey = "IDS_Licensing_OfflineDeactivation_Url";

    public static readonly bool EnableAllFeatures = false;
  }
}
