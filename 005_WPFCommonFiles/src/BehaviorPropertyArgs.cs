using System;
using System.Collections.Generic;

namespace InteropDependencies.Effects
{
    /// <summary>
    /// The properties of one selected behavior as the engine reports them: its id, its definition
    /// and the properties of each of its sub-behaviors.
    /// </summary>
    public class BehaviorPropertyArgs : EventArgs
    {
        public ObjectId BehaviorId { get; set; }

        public EffectDef BehaviorDef { get; set; }

        public List<SubBehaviorPropertyArgs> SubBehaviorPropertiesList { get; } = new List<SubBehaviorPropertyArgs>();
    }
}
