/*
 * Declares an enumeration of feature names whose only member, Captions, has the default value
 * zero.
 */
namespace WPFCommonFiles.DataTypes
{
    public enum FeatureNameEnum
    {
        Captions,
    }
}
