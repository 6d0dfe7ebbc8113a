/*
 * Describes one selectable blending range preset. It pairs a colour channel with a tonal range and
 * derives four fixed pointer positions and a localized name from them. Every position is
 * recomputed by a switch on each read. The entry is never a separator or header and is always
 * enabled.
 */
using System;
using System.Linq;
using Prism.Mvvm;
using Properties = WPFElementsRes.Properties;

namespace WPFCommonFiles.BlendingRange
{
    public class BlendingRangePreset : IBlendingRangePreset
    {
        /// <summary>
        /// Each of these four properties calls its matching switch on every read; nothing is
        /// cached, but Channel and Range are get-only, so the result never changes.
        /// </summary>
        public double ShadowStart => ToShadowStart();

        public double ShadowEnd => ToShadowEnd();

        public double HighlightStart => ToHighlightStart();

        public double HighlightEnd => ToHighlightEnd();

        public Channel Channel { get; }

        public Range Range { get; }

        public BlendingRangePreset(Channel channel, Range range)
        {
            Channel = channel;
            Range = range;
        }

        public string DisplayName => ToDisplayName();

        public bool IsSeparator => false;

        public bool IsHeader => false;

        public bool IsEnabled => true;


        /// <summary>
        /// Shadow start and end give the left ramp and highlight start and end give the right ramp.
        /// For Midtones the ramps run from 0.25 to 0.4 and from 0.6 to 0.75. For All the ramps
        /// collapse to 0 and 1, which covers the full range.
        /// </summary>
        private double ToShadowStart() =>
            Range switch
            {
                Range.All => 0.0,
                Range.Shadows => 0.0,
                Range.Midtones => 0.25,
                Range.Highlights => 0.5,
                _ => 0.0
            };

        private double ToShadowEnd() =>
            Range switch
            {
                Range.All => 0.0,
                Range.Shadows => 0.0,
                Range.Midtones => 0.4,
                Range.Highlights => 0.75,
                _ => 0.0
            };

        /// <summary>
        /// Shadows keeps its right ramp from 0.25 to 0.5, and Highlights keeps its left ramp from
        /// 0.5 to 0.75. The outer ends stay at 0 and 1.
        /// </summary>
        private double ToHighlightStart() =>
            Range switch
            {
                Range.All => 1.0,
                Range.Shadows => 0.25,
                Range.Midtones => 0.6,
                Range.Highlights => 1.0,
                _ => 1.0
            };

        private double ToHighlightEnd() =>
            Range switch
            {
                Range.All => 1.0,
                Range.Shadows => 0.5,
                Range.Midtones => 0.75,
                Range.Highlights => 1.0,
                _ => 1.0
            };

        /// <summary>
        /// Each of the sixteen channel and range pairs maps to its own resource string. Any other
        /// pair gives an empty name rather than an exception.
        /// </summary>
        private string ToDisplayName() =>
            (Channel, Range) switch
            {
                (Channel.Gray, Range.All) => Properties.Resources.IDS_BlendingRange_Preset_GrayAll,
                (Channel.Gray, Range.Shadows) => Properties.Resources.IDS_BlendingRange_Preset_GrayShadows,
                (Channel.Gray, Range.Midtones) => Properties.Resources.IDS_BlendingRange_Preset_GrayMidtones,
                (Channel.Gray, Range.Highlights) => Properties.Resources.IDS_BlendingRange_Preset_GrayHighlights,
                (Channel.Red, Range.All) => Properties.Resources.IDS_BlendingRange_Preset_RedAll,
                (Channel.Red, Range.Shadows) => Properties.Resources.IDS_BlendingRange_Preset_RedShadows,
                (Channel.Red, Range.Midtones) => Properties.Resources.IDS_BlendingRange_Preset_RedMidtones,
                (Channel.Red, Range.Highlights) => Properties.Resources.IDS_BlendingRange_Preset_RedHighlights,
                (Channel.Green, Range.All) => Properties.Resources.IDS_BlendingRange_Preset_GreenAll,
                (Channel.Green, Range.Shadows) => Properties.Resources.IDS_BlendingRange_Preset_GreenShadows,
                (Channel.Green, Range.Midtones) => Properties.Resources.IDS_BlendingRange_Preset_GreenMidtones,
                (Channel.Green, Range.Highlights) => Properties.Resources.IDS_BlendingRange_Preset_GreenHighlights,
                (Channel.Blue, Range.All) => Properties.Resources.IDS_BlendingRange_Preset_BlueAll,
                (Channel.Blue, Range.Shadows) => Properties.Resources.IDS_BlendingRange_Preset_BlueShadows,
                (Channel.Blue, Range.Midtones) => Properties.Resources.IDS_BlendingRange_Preset_BlueMidtones,
                (Channel.Blue, Range.Highlights) => Properties.Resources.IDS_BlendingRange_Preset_BlueHighlights,
                _ => string.Empty
            };
    }
}
