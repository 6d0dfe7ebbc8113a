/*
 * Describes an added parameter by its id, with its time as a long and its text.
 */
using System;
using InteropDependencies;
namespace WPFCommonFiles
{
    public class ParameterAddedToTimelineEventArgs : EventArgs
    {
        public ObjectId ParamId { get; set; }
        public long ParamTime { get; set; }
        public string ParamText { get; set; }
    }
}
