/*
 * Enumerates feature names; VSTSupport is the only member.
 */
namespace WPFCommonFiles.DataTypes
{
    public enum FeatureName
    {
        VSTSupport,
    }
}
