/*
 * Hotspot actions; ClickContinue is zero and Indeterminate is -1.
 */
namespace WPFCommonFiles.DataTypes
{
    public enum HotspotJumpTypes
    {
        Indeterminate = -1,
        ClickContinue = 0, //default
        GotoTime = 1,
        GotoURL = 2,
        GotoMarker = 3,
    }
}
