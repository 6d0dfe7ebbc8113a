/*
 * Describes an effect event on a media: the action taken, the media and effect ids, the effect
 * type, model name and category name, whether the effect is bypassed, and its start and duration
 * as long times. Every value is a plain settable property with no checks, so the sender fills
 * whichever fields the action needs.
 */
using System;
using InteropDependencies.Effects;
using InteropDependencies;

namespace WPFCommonFiles
{
    /// <summary>
    /// Holds Information about an Effect Event
    /// </summary>
    public class EffectEventArgs : EventArgs
    {
        public EffectEventAction EventAction { get; set; }
        public ObjectId MediaId { get; set; }
        public ObjectId EffectId { get; set; }
        public EffectType EffectType { get; set; }
        public string EffectModelName { get; set; }
        public string EffectCategoryName { get; set; }
        public bool IsBypassed { get; set; }
        public long StartTime { get; set; }
        public long Duration { get; set; }
    }
}
