using System;

using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles
{
    /// <summary>
    /// A change to one behavior attribute. IsRevertable marks whether the change can be undone.
    /// </summary>
    public class SubBehaviorAttributeArgs : EventArgs
    {
        public BehaviorAttributeType BehaviorAttributeType { get; set; }

        public double Value { get; set; }

        // For example moving a anchor is revertable, changing the color is not.
        public bool IsRevertable { get; set; } 
    }
}
