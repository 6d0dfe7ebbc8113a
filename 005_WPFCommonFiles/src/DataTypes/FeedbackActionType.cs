/*
 * Quiz feedback actions. Each Description carries a string ID for the declared type converter.
 * JumpToTime and JumpToMarker follow on from 1, as 2 and 3.
 */
using System.ComponentModel;

namespace WPFCommonFiles.DataTypes
{
    [TypeConverter(typeof(EnumResourceDescriptionTypeConverter))]
    public enum FeedbackActionType
    {
        [Description("IDS_Quiz_Feedback_Action_Continue")]
        Continue = 0,
        [Description("IDS_Quiz_Feedback_Action_GoToUrl")]
        GoToUrl = 1,
        [Description("IDS_Quiz_Feedback_Action_JumpToTime")]
        JumpToTime,
        [Description("IDS_Quiz_Feedback_Action_JumpToMarker")]
        JumpToMarker
    }
}
