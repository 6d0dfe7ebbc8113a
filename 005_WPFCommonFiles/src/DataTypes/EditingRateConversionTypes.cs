/*
 * Editing rate choices; KeepCurrentEditingRate is zero, so it is the default.
 */
namespace WPFCommonFiles.DataTypes
{
    public enum EditingRateConversionTypes
    {
        KeepCurrentEditingRate = 0,
        IncreaseEditingRate,
        AlwaysAskEditingRate
    }
}
