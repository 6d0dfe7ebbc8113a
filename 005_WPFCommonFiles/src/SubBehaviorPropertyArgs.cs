using System;
using System.Collections.Generic;
using WPFCommonFiles;

namespace InteropDependencies.Effects
{
    /// <summary>
    /// The attributes and parameters of one sub-behavior (in, during or out) of a behavior.
    /// IsRevertable marks whether any of them can be reverted.
    /// </summary>
    public class SubBehaviorPropertyArgs : EventArgs
    {
        public string SubBehaviorName { get; set; }

        public SubBehaviorType SubBehaviorType { get; set; }

        public bool IsRevertable { get; set; }

        public List<SubBehaviorAttributeArgs> SubBehaviorAttributesList { get; } = new List<SubBehaviorAttributeArgs>();

        public List<BehaviorParameterInfo> SubBehaviorParametersList { get; } = new List<BehaviorParameterInfo>();
    }
}
