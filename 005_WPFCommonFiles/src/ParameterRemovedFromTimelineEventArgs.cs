/*
 * Names a removed parameter by its id and nothing more.
 */
using System;
using InteropDependencies;
namespace WPFCommonFiles
{
    public class ParameterRemovedFromTimelineEventArgs : EventArgs
    {
        public ObjectId ParamId { get; set; }
    }
}
