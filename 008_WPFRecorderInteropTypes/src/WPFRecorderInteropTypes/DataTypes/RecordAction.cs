/*
 * Names four recorder actions (stop, cancel, restart and delete) with fixed values 0 to 3 and
 * lowercase Description strings.
 */
using System.ComponentModel;

namespace WPFRecorderInteropTypes.DataTypes
{
    /// <summary>
    ///     public Recorder Action Type
    /// </summary>
    public enum RecordAction
    {
        [Description("stop")]
        Stop = 0,

        [Description("cancel")]
        Cancel = 1,

        [Description("restart")]
        Restart = 2,

        [Description("delete")]
        Delete = 3
    }
}
