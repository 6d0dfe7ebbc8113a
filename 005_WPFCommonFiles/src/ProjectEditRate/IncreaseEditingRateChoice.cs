/*
 * Two choices; KeepCurrentEditingRate is the zero value and thus the default.
 */
namespace WPFCommonFiles.ProjectEditRate;

public enum IncreaseEditingRateChoice
{
    KeepCurrentEditingRate,
    IncreaseEditingRate
}
