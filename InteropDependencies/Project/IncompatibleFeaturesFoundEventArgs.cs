using System;
using System.Collections.Generic;
using InteropDependencies.Effects;

namespace InteropDependencies.Project
{
    /// <summary>
    /// Raised when the user exports, or changes the project's format, to an output that does not
    /// support features the project uses; the handler asks the user and sets IsOKClicked.
    /// </summary>
    public class IncompatibleFeaturesFoundEventArgs : EventArgs
    {
        /// <summary>
        /// True when the user is exporting, false when changing the project's format.
        /// </summary>
        public bool IsExporting { get; set; }

        public bool HasCamrecs { get; set; }

        public bool HasAVIs { get; set; }

        public bool HasWMVs { get; set; }

        public bool HasWMAs { get; set; }

        public bool HasCallouts { get; set; }

        public bool HasEffects { get; set; }

        /// <summary>
        /// Set by the handler: true when the user chose to go on.
        /// </summary>
        public bool IsOKClicked { get; set; }

        public bool HasCaptions { get; set; }

        /// <summary>
        /// The effects that the output does not support; get-only and never null.
        /// </summary>
        public List<EffectDef> effectsList { get; } = new List<EffectDef>();
    }
}
