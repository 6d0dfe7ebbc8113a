/*
 * Gives a moved parameter's id together with its new time as a long.
 */
using System;
using InteropDependencies;
namespace WPFCommonFiles
{
    public class ParameterMovedEventArgs : EventArgs
    {
        public ObjectId ParamId { get; set; }
        public long ParamTime { get; set; }
    }
}
