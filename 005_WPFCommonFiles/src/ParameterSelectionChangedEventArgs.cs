using System;
using InteropDependencies;
namespace WPFCommonFiles
{
    /// <summary>
    /// Selection state of one parameter.
    /// </summary>
    public class ParameterSelectionChangedEventArgs : EventArgs
    {
        public ObjectId ParamId { get; set; }
        public bool IsSelected { get; set; }
    }
}
