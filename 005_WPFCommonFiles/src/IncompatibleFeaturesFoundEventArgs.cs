using System;
using System.Collections.Generic;
using InteropDependencies;
using InteropDependencies.Effects;
using EffectType = WPFCommonFiles.DataTypes.EffectType;

namespace WPFCommonFiles
{
    /// <summary>
    ///     Arguments for the event that is fired when the user tries to change
    ///     to an output format that doesn't support features they've added to
    ///     their project in this editor.
    /// </summary>
    public class IncompatibleFeaturesFoundEventArgs : EventArgs
    {
        /// <summary>
        ///     Whether this event occurred while the user was trying to
        ///     export, or when they were trying to change the actual format
        ///     for their timeline.
        /// </summary>
        public bool IsExporting { get; set; }

        /// <summary>
        ///     Whether the cliplet contains any camtasia cliplets.
        /// </summary>
        public bool HasCamrecs { get; set; }


        /// <summary>
        ///     Whether the cliplet contains any AVIs.
        /// </summary>
        public bool HasAVIs { get; set; }

        /// <summary>
        ///     Whether the cliplet contains any WMVs.
        /// </summary>
        public bool HasWMVs { get; set; }

        /// <summary>
        ///     Whether the cliplet contains any WMAs.
        /// </summary>
        public bool HasWMAs { get; set; }

        /// <summary>
        ///     Whether the cliplet contains any callouts.
        /// </summary>
        public bool HasCallouts { get; set; }

        /// <summary>
        ///     Whether the cliplet contains any effects.
        /// </summary>
        public bool HasEffects { get; set; }

        /// <summary>
        ///     Whether the user clicked OK.
        /// </summary>
        public bool IsOKClicked { get; set; }


        /// <summary>
        /// Whether the cliplet has captions
        /// </summary>
        public bool HasCaptions { get; set; }

        /// <summary>
        ///     The types of effects that don't support the output format
        ///     user selected.
        /// </summary>
        public List<EffectType> effectsList { get; } = new List<EffectType>();
    }
}
