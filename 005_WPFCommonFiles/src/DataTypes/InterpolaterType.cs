/*
 * Easing choices for animations, each with a Description string ID for the declared type
 * converter. Auto is zero and so is the default value.
 */
using System.ComponentModel;

namespace WPFCommonFiles.DataTypes
{
    [TypeConverter(typeof(EnumResourceDescriptionTypeConverter))]
    public enum InterpolaterType
    {
        [Description("IDS_Easing_Auto")]
        Auto,
        [Description("IDS_Easing_Linear")]
        Linear,
        [Description("IDS_Easing_Exponential_In_Out")]
        EaseInEaseOut,
        [Description("IDS_Easing_Bounce")]
        Bounce,
        [Description("IDS_Easing_Spring")]
        Spring
    }
}
