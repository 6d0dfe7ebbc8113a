/*
 * Maps a callout type to a localized label for the editor and its timeline. GetCalloutUIName picks
 * a base label from the type alone and falls back to the generic callout string.
 * GetCalloutTimelineDisplayName starts from that base label. For a few types it replaces the label
 * using the friendly name or by asking the timeline about the specific media object.
 */
using WPFElementsRes.Properties;
using InteropDependencies;
using InteropDependencies.Annotations;
using InteropDependencies.Timeline;
using WPFCommonFiles.Interfaces;
using System;

namespace WPFCommonFiles.Helpers
{
    public static class CalloutUINameProvider
    {
        public static string GetCalloutUIName(CalloutType type)
        {
            string uiName = Resources.IDS_Callout;

            switch (type)
            {
                case CalloutType.kCalloutTypeBrush:
                    uiName = Resources.IDS_Sketch_Motion;
                    break;
                case CalloutType.kCalloutTypeBlur:
                    uiName = Resources.IDS_Blur;
                    break;
                case CalloutType.kCalloutTypePointer:
                    uiName = Resources.IDS_Highlighter;
                    break;
                case CalloutType.kCalloutTypeSpotlight:
                    uiName = Resources.IDS_Spotlight;
                    break;
                case CalloutType.kCalloutTypePixelate:
                    uiName = Resources.IDS_Pixelate;
                    break;
                case CalloutType.kCalloutTypeKeystroke:
                    uiName = Resources.IDS_Keystroke;
                    break;
                // These types share the default branch with any value not listed, so each gets the
                // generic callout string. For example, kCalloutTypeRemix returns the generic name
                // here and gets a more specific label only in GetCalloutTimelineDisplayName.
                case CalloutType.kCalloutTypeNone:
                case CalloutType.kCalloutTypeMouseHighlight:
                case CalloutType.kCalloutTypeDynamicCaption:
                case CalloutType.kCalloutTypeRemix:
                case CalloutType.RichLite:
                default:
                    //Should not be used in Editor but default to "Callout" Title anyway
                    uiName = Resources.IDS_Callout;
                    break;
            }

            return uiName;
        }

        public static string GetCalloutTimelineDisplayName(CalloutType type, string friendlyName, ObjectId mediaID, ITimeline timeline)
        {
            string displayName = GetCalloutUIName(type);
            switch (type)
            {
                case CalloutType.kCalloutTypeKeystroke:

                    // A keystroke callout shows its friendly name when one is set. A null or empty
                    // friendly name keeps the keystroke string from GetCalloutUIName.
                    if (!String.IsNullOrEmpty(friendlyName))
                    {
                        displayName = friendlyName;
                    }

                    break;

                case CalloutType.kCalloutTypeRemix:
                    // The checks run in order, so a dynamic caption visualizer wins over
                    // text-only. If neither applies, the generic callout name stays. The timeline
                    // is only dereferenced for the Remix and MouseHighlight types.
                    if (timeline.IsDynamicCaptionVisualizerCallout(mediaID))
                    {
                        displayName = Resources.IDS_DynamicCaptionCallout;
                    }
                    else if (timeline.IsTextOnlyCallout(mediaID))
                    {
                        displayName = Resources.IDS_Text;
                    }
                    break;

                case CalloutType.kCalloutTypeMouseHighlight:
                    // Mouse-highlight media gets the arrow label or the line label, depending on
                    // the timeline's answer for this media ID.
                    displayName = timeline.IsRemixArrow(mediaID) ? Resources.IDS_Arrow : Resources.IDS_Line;
                    break;

                case CalloutType.RichLite:
                    displayName = Resources.IDS_Shape;
                    break;
            }

            return displayName;
        }
    }
}
