/*
 * Audio attribute kinds; A_GAIN is an alias sharing Gain's value.
 */
namespace WPFCommonFiles.DataTypes
{
    public enum AttributeType
    {
        Invalid,
        Gain,
        A_GAIN = Gain,
    }
}
