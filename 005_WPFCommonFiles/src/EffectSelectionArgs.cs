using System;
using System.Collections.Generic;
using InteropDependencies;
using InteropDependencies.Effects;

namespace WPFCommonFiles
{
    /// <summary>
    ///     Holds the visual effects that are selected, along with their
    ///     cliplet, and it's parent, so callouts can be styled since
    ///     they are based on parent styles.
    /// </summary>
    public class EffectSelectionArgs : EventArgs
    {
        /// <summary>
        ///     Whether more than one effect is selected.
        /// </summary>
        public bool MultipleVisualEffectsSelected { get; set; }

        /// <summary>
        ///     Whether tehere is more than one visual effect on the
        ///     media.
        /// </summary>
        public bool MultipleVisualEffectsOnSelectedMedia { get; set; }

        /// <summary>
        ///     Whether more than one audio effect is selected.
        /// </summary>
        public bool MultipleAudioEffectsSelected { get; set; }

        /// <summary>
        ///     Whether there is more than one audio effect on the media.
        /// </summary>
        public bool MultipleAudioEffectsOnSelectedMedia { get; set; }

        /// <summary>
        ///     Whether more than one behavior is selected.
        /// </summary>
        public bool MultipleBehaviorsSelected { get; set; }

        /// <summary>
        ///     Whether there is more than one behavior on the media.
        /// </summary>
        public bool MultipleBehaviorsOnSelectedMedia { get; set; }

        /// <summary>
        ///     Whether the selected effect is unsupported on the selected media
        /// </summary>
        public bool UnsupportedEffectSelected { get; set; }

        /// <summary>
        ///     Whether the selected media has an unsupported effect
        /// </summary>
        public bool UnsupportedEffectOnSelectedMedia { get; set; }

        /// <summary>
        ///     Types of visual effects selected, with a non-zero related
        ///     count or number.
        /// </summary>
        public Dictionary<EffectDef, int> EffectsSelected { get; } = new Dictionary<EffectDef, int>();

        /// <summary>
        ///     Types of visual effects on the selected media, with a non-zero related
        ///     count or number.
        /// </summary>
        public Dictionary<EffectDef, int> EffectsOnSelectedMedia { get; } = new Dictionary<EffectDef, int>();

        /// <summary>
        ///     ordered list of effects on media (may contain duplicates)
        /// </summary>
        public List<EffectType> ListEffectsSelected { get; } = new List<EffectType>();

        /// <summary>
        ///     ordered list of all effects on media (may contain duplicates)
        /// </summary>
        public List<EffectType> ListEffectsOnSelectedMedia { get; } = new List<EffectType>();

        /// <summary>
        ///     Types of behaviors selected, with a non-zero related
        ///     count or number.
        /// </summary>
        public Dictionary<EffectDef, int> BehaviorsSelected { get; } = new Dictionary<EffectDef, int>();

        /// <summary>
        ///     Types of behaviors on the selected media, with a non-zero related
        ///     count or number.
        /// </summary>
        public Dictionary<EffectDef, int> BehaviorsOnSelectedMedia { get; } = new Dictionary<EffectDef, int>();

        /// <summary>
        ///     ordered list of behavior on media (may contain duplicates)
        /// </summary>
        public List<ObjectId> ListBehaviorsSelected { get; } = new List<ObjectId>();

        /// <summary>
        ///     ordered list of all behaviors on media (may contain duplicates)
        /// </summary>
        public List<ObjectId> ListBehaviorsOnSelectedMedia { get; } = new List<ObjectId>();

        /// <summary>
        ///     The definitions of the effects in the selection.
        /// </summary>
        public List<EffectDef> EffectsInSelection { get; } = new List<EffectDef>();

        /// <summary>
        ///     Whether the selection holds an unsupported effect
        /// </summary>
        public bool UnsupportedEffectInSelection { get; set; }

        /// <summary>
        ///     The properties of each selected behavior.
        /// </summary>
        public List<BehaviorPropertyArgs> BehaviorListArgs { get; } = new List<BehaviorPropertyArgs>();

        /// <summary>
        ///     The source effects of the selected media.
        /// </summary>
        public List<SourceEffectDef> SourceEffects { get; } = new List<SourceEffectDef>();
    }
}
