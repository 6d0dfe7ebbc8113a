/*
 * Builds tooltip text and finds help topics for editor tools, track buttons and callout types from
 * resource strings. Tool entries live in two static tables keyed by ToolMode, one for tool buttons
 * and one for media tool tabs. A lookup takes the first row for the mode, picks its long or short
 * text, gets the shortcut for the row's ShortcutCommandID from the given provider, and merges that
 * shortcut's display text into the text through PutShortcutsInToolTip. Track and callout tooltips
 * are chosen directly from flags or a type string and carry no shortcut.
 */
using InteropDependencies;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using WPFCommonFiles.Shortcuts;
using WPFElementsRes.Properties;
using WPFSharedFiles.Shortcuts;
using InteropDependencies.ExternalWebAccess;

namespace WPFCommonFiles.Helpers
{
    public static class ToolTipHelper
    {
        /// <summary>
        /// One table row: the tool mode it answers for, a long and a short text, the shortcut
        /// command whose keys are inserted into the text, and the help topic.
        /// </summary>
        private class AdjustableToolTipInfo
        {
            public ToolMode Type { get; set; }
            public string ShortTip { get; set; }
            public string LongTip { get; set; }
            public ShortcutCommandID ShortcutID { get; set; }
            public HelpTopics HelpTopic { get; set; }
        }

        /// <summary>
        /// Media tab rows. Some texts are pre-formatted with "{0}" passed as the first argument,
        /// which puts the {0} placeholder back for the later shortcut insert. A fixed name wrapped
        /// by NeverTranslate fills {1}.
        /// </summary>
        private static AdjustableToolTipInfo[] MediaToolsToolTipArray =
        [
            new ()
            {
                Type = ToolMode.ModeMediaBin,
                LongTip = Resources.IDS_Long_Tooltip_Tab_MediaBin,
                ShortTip = Resources.IDS_Short_Tooltip_Tab_MediaBin,
                ShortcutID = ShortcutCommandID.ToolMediaBin,
                HelpTopic = HelpTopics.Media
            },
            new ()
            {
                Type = ToolMode.ModeIrisAssets,
                LongTip = string.Format(Resources.IDS_Long_Tooltip_Tab_AssetService, "{0}",  NeverTranslateNS.NeverTranslateClass.NeverTranslate("Camtasia")),
                ShortTip = string.Format(Resources.IDS_Short_Tooltip_Tab_AssetService, "{0}", NeverTranslateNS.NeverTranslateClass.NeverTranslate("Camtasia")),
                ShortcutID = ShortcutCommandID.ToolAssetService,
                HelpTopic = HelpTopics.IrisAssets
            },
            new ()
            {
                Type = ToolMode.ModeLibrary,
                LongTip = Resources.IDS_Long_Tooltip_Tab_Library,
                ShortTip = Resources.IDS_Short_Tooltip_Tab_Library,
                ShortcutID = ShortcutCommandID.ToolLibrary,
                HelpTopic = HelpTopics.Library
            },
        ];

        /// <summary>
        /// Tool button rows. ModeMediaBin and ModeLibrary also appear in the media table with
        /// different texts and help topics, so the result depends on which table is asked. The
        /// favorites and voice narration rows map to HelpTopics.Unknown.
        /// </summary>
        private static AdjustableToolTipInfo[] ToolButtonToolTipArray =
        [
            new ()
            {
                Type = ToolMode.ModeFavorites,
                LongTip = Resources.IDS_Tooltip_Tools_Favorites,
                ShortTip = Resources.IDS_Tooltip_Simple_Tools_Favorites,
                ShortcutID = ShortcutCommandID.ToolFavorites,
                HelpTopic = HelpTopics.Unknown,
            },
            new ()
            {
                Type = ToolMode.ModeMediaBin,
                LongTip = Resources.IDS_Long_Tooltip_Tools_Media,
                ShortTip = Resources.IDS_Short_Tooltip_Tools_Media,
                ShortcutID = ShortcutCommandID.ToolMediaBin,
                HelpTopic = HelpTopics.MediaBin,
            },
            new ()
            {
                Type = ToolMode.ModeLibrary,
                LongTip = string.Format(Resources.IDS_Tooltip_Tools_Library, "{0}", NeverTranslateNS.NeverTranslateClass.NeverTranslate("Camtasia")),
                ShortTip = Resources.IDS_Tooltip_Simple_Tools_Library,
                ShortcutID = ShortcutCommandID.ToolLibrary,
                HelpTopic = HelpTopics.Library,
            },
            new ()
            {
                Type = ToolMode.ModeAnnotations,
                LongTip = Resources.IDS_Tooltip_Tools_Annotations,
                ShortTip = Resources.IDS_Tooltip_Simple_Tools_Annotations,
                ShortcutID = ShortcutCommandID.ToolAnnotations,
                HelpTopic = HelpTopics.Annotations,
            },
            new ()
            {
                Type = ToolMode.ModeVisualEffects,
                LongTip = Resources.IDS_Tooltip_Tools_VisualEffects,
                ShortTip = Resources.IDS_Tooltip_Simple_Tools_VisualEffects,
                ShortcutID = ShortcutCommandID.OpenVisualEffectsTool,
                HelpTopic = HelpTopics.VisualEffects,
            },
            new ()
            {
                Type = ToolMode.ModeTransitions,
                LongTip = Resources.IDS_Tooltip_Tools_Transitions,
                ShortTip = Resources.IDS_Tooltip_Simple_Tools_Transitions,
                ShortcutID = ShortcutCommandID.ToolTransitions,
                HelpTopic = HelpTopics.Transitions,
            },
            new ()
            {
                Type = ToolMode.ModeAnimations,
                LongTip = Resources.IDS_Tooltip_Tools_Animations,
                ShortTip = Resources.IDS_Tooltip_Simple_Tools_Animations,
                ShortcutID = ShortcutCommandID.ToolAnimations,
                HelpTopic = HelpTopics.Animations,
            },
            new ()
            {
                Type = ToolMode.ModeBehaviors,
                LongTip = Resources.IDS_Tooltip_Tools_Behaviors,
                ShortTip = Resources.IDS_Tooltip_Simple_Tools_Behaviors,
                ShortcutID = ShortcutCommandID.ToolBehaviors,
                HelpTopic = HelpTopics.Behaviors ,
            },
            new ()
            {
                Type = ToolMode.ModeCursorEffects,
                LongTip = string.Format(Resources.IDS_Tooltip_Tools_CursorEffects, "{0}", NeverTranslateNS.NeverTranslateClass.NeverTranslate("Camtasia")),
                ShortTip = Resources.IDS_Tooltip_Simple_Tools_CursorEffects,
                ShortcutID = ShortcutCommandID.ToolCursorEffects,
                HelpTopic = HelpTopics.CursorEffects,
            },
            new ()
            {
                Type = ToolMode.ModeAudioEffects,
                LongTip = Resources.IDS_Tooltip_Tools_AudioEffects,
                ShortTip = Resources.IDS_Tooltip_Simple_Tools_AudioEffects,
                ShortcutID = ShortcutCommandID.ToolAudioEffects,
                HelpTopic = HelpTopics.AudioEffects,
            },
            new ()
            {
                Type = ToolMode.ModeVoiceNarration,
                LongTip = Resources.IDS_Tooltip_Tools_Narration,
                ShortTip = Resources.IDS_Tooltip_Simple_Tools_Narration,
                ShortcutID = ShortcutCommandID.ToolVoiceNarration,
                HelpTopic = HelpTopics.Unknown,
            },
            new ()
            {
                Type = ToolMode.ModeCaptions,
                LongTip = Resources.IDS_Tooltip_Tools_Captions,
                ShortTip = Resources.IDS_Tooltip_Simple_Tools_Captions,
                ShortcutID = ShortcutCommandID.ToolCaptions,
                HelpTopic = HelpTopics.Captions ,
            },
        ];


        /// <summary>
        /// Tool button lookup. The GetHelpTopic variant below uses the same table.
        /// </summary>
        public static string GetToolTipForToolButton(ToolMode type, bool useLongTip, IShortcutProvider shortcutProvider)
        {
            return GetToolTipFromToolTipArray(ToolButtonToolTipArray, type, useLongTip, shortcutProvider);
        }

        public static HelpTopics GetHelpTopicForToolButton(ToolMode type)
        {
            return GetHelpTopicFromToolTipArray(ToolButtonToolTipArray, type);
        }

        /// <summary>
        /// Same lookups as the tool button methods, but against the media tab table.
        /// </summary>
        public static string GetToolTipForMediaTools(ToolMode type, bool useLongTip, IShortcutProvider shortcutProvider)
        {
            return GetToolTipFromToolTipArray(MediaToolsToolTipArray, type, useLongTip, shortcutProvider);
        }

        public static HelpTopics GetHelpTopicForMediaTools(ToolMode type)
        {
            return GetHelpTopicFromToolTipArray(MediaToolsToolTipArray, type);
        }

        /// <summary>
        /// Where followed by FirstOrDefault returns the earliest row with the mode, so a repeated
        /// mode always uses its first row. An unknown mode returns the generic tooltip before the
        /// provider is touched. Once a row is found, the provider is called unconditionally, and a
        /// null provider throws there.
        /// </summary>
        private static string GetToolTipFromToolTipArray(AdjustableToolTipInfo[] toolTipArray, ToolMode type, bool useLongTip, IShortcutProvider shortcutProvider)
        {
            var item = toolTipArray.Where(item => item.Type == type).FirstOrDefault();
            if (item == null)
            {
                return Resources.IDS_Tooltip_Unknown;
            }

            var tip = useLongTip ? item.LongTip : item.ShortTip;
            // The shortcut may be null; GetShortcutDisplayString turns that into an empty string,
            // so the text then comes back without parentheses.
            var shortcut = shortcutProvider.GetShortcutViewModelByID(item.ShortcutID);
            return PutShortcutInToolTip(tip, shortcut);
        }

        /// <summary>
        /// An unknown mode gives HelpTopics.Unknown, the same value some rows hold explicitly, so
        /// callers cannot tell the two cases apart.
        /// </summary>
        private static HelpTopics GetHelpTopicFromToolTipArray(AdjustableToolTipInfo[] toolTipArray, ToolMode type)
        {
            var item = toolTipArray.Where(item => item.Type == type).FirstOrDefault();
            if (item == null)
            {
                return HelpTopics.Unknown;
            }

            return item.HelpTopic;
        }

        /// <summary>
        /// The flag selects the opposite action: a locked track gets the Unlock texts and an
        /// unlocked track the Lock texts. useLongTip picks the full text over the Simple one, and
        /// the hide/show and magnetic methods below follow the same pattern.
        /// </summary>
        public static string GetToolTipForLockUnlockTrack(bool isLocked, bool useLongTip)
        {
            if (isLocked)
            {
                return useLongTip ? Resources.IDS_Tooltip_Track_Unlock : Resources.IDS_Tooltip_Simple_Track_Unlock;
            }
            else
            {
                return useLongTip ? Resources.IDS_Tooltip_Track_Lock : Resources.IDS_Tooltip_Simple_Track_Lock;
            }
        }

        public static string GetToolTipForHideShowTrack(bool isHidden, bool useLongTip)
        {
            if (isHidden)
            {
                return useLongTip ? Resources.IDS_Tooltip_Turn_On_Track : Resources.IDS_Tooltip_Simple_Turn_On_Track;
            }
            else
            {
                return useLongTip ? Resources.IDS_Tooltip_Turn_Off_Track : Resources.IDS_Tooltip_Simple_Turn_Off_Track;
            }
        }

        /// <summary>
        /// Unlike the others, this takes no state flag and always returns the disable-solo text in
        /// long or simple form.
        /// </summary>
        public static string GetToolTipForSoloTrack(bool useLongTip)
        {
            return useLongTip ? Resources.IDS_Tooltip_Disable_Track_Solo : Resources.IDS_Tooltip_Simple_Disable_Track_Solo;
        }

        public static string GetToolTipForMagneticTrack(bool isMagnetic, bool useLongTip)
        {
            if (isMagnetic)
            {
                return useLongTip ? Resources.IDS_ToolTip_Magnetic_Track_Off : Resources.IDS_ToolTip_Simple_Magnetic_Track_Off;
            }
            else
            {
                return useLongTip ? Resources.IDS_ToolTip_Magnetic_Track_On : Resources.IDS_ToolTip_Simple_Magnetic_Track_On;
            }
        }

        /// <summary>
        /// Matches the exact, case-sensitive type strings. Any other value, including null, returns
        /// null rather than the generic unknown tooltip.
        /// </summary>
        public static string GetToolTipForCalloutDef(string calloutDefType)
        {
            switch (calloutDefType)
            {
                case "TypeWinBlur":
                    return Resources.IDS_ToolTip_Callout_Blur;

                case "TypeWinSpotlight":
                    return Resources.IDS_ToolTip_Callout_Spotlight;

                case "TypeWinHighlighter":
                    return Resources.IDS_ToolTip_Callout_Highlight;

                case "TypeWinPixelate":
                    return Resources.IDS_ToolTip_Callout_Pixelate;

                default:
                    return null;
            }
        }

        /// <summary>
        /// A null shortcut, a null display string and an empty display string all become an empty
        /// string.
        /// </summary>
        private static string GetShortcutDisplayString(IShortcut shortcut)
        {
            return string.IsNullOrEmpty(shortcut?.DisplayString) ? string.Empty : shortcut.DisplayString;
        }

        /// <summary>
        /// Counts placeholders of the form brace, one digit, brace, then takes one of three paths.
        /// More than one placeholder with exactly one shortcut per placeholder fills each
        /// placeholder separately. More than one placeholder with a different count throws
        /// ArgumentException. Zero or one placeholder puts all shortcuts together into {0}. A
        /// repeated {0} counts as two placeholders.
        /// </summary>
        public static string PutShortcutsInToolTip(string resourceString, params IShortcut[] shortcuts)
        {
            var shortcutsInString = shortcuts.Select(shortcut => GetShortcutDisplayString(shortcut));
            var matchSyntax = NeverTranslateNS.NeverTranslateClass.NeverTranslate(@"{\d}");
            var shortcutFormattersMatches = Regex.Matches(resourceString, matchSyntax);
            var shortcutFormatterCount = shortcutFormattersMatches.Count;

            if (shortcutFormatterCount > 1 && shortcutFormatterCount == shortcuts.Length)
            {
                // Each shortcut is wrapped in its own parentheses before positional formatting.
                shortcutsInString = shortcutsInString.Select(s => NeverTranslateNS.NeverTranslateClass.NeverTranslate($"({s})"));
                var formattedString = string.Format(resourceString, shortcutsInString.ToArray());
                // An empty shortcut leaves " ()" behind, which is removed. Example: "Cut {0} or
                // copy {1}" with "Ctrl+X" and an empty second shortcut gives "Cut (Ctrl+X) or copy
                // ()" and then "Cut (Ctrl+X) or copy". Every " ()" in the string is removed, not
                // only ones from shortcuts.
                return formattedString.Replace(NeverTranslateNS.NeverTranslateClass.NeverTranslate(" ()"), string.Empty);
            }
            if (shortcutFormatterCount > 1 && shortcutFormatterCount != shortcuts.Length)
            {
                throw new System.ArgumentException(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Mismatching number of shortcuts to more than one formatter string"));
            }

            // In case of multiple shortcuts (one formatting) - remove the empty shortcuts, so we won't have for example the Deselect tooltip:
            // "From Selection (Esc / )" we expect "From Selection (Esc)"
            var nonEmptyShortcutStrings = shortcutsInString
                                          .Where(s => !string.IsNullOrEmpty(s));
            // Example: "Esc" and "Ctrl+D" join to "Esc / Ctrl+D", which goes into {0} as "(Esc /
            // Ctrl+D)".
            var shortcutString = string.Join(NeverTranslateNS.NeverTranslateClass.NeverTranslate(" / "), nonEmptyShortcutStrings);


            // With no usable shortcut, {0} is replaced by nothing and only trailing whitespace is
            // trimmed. Example: "Undo {0}" becomes "Undo". A placeholder in the middle of the text
            // keeps the spaces around it. With zero placeholders, string.Format ignores the
            // argument and the text comes back unchanged.
            return string.IsNullOrWhiteSpace(shortcutString)
                ? string.Format(resourceString, string.Empty).TrimEnd()
                : string.Format(resourceString, NeverTranslateNS.NeverTranslateClass.NeverTranslate($"({shortcutString})"));
        }
        /// <summary>
        /// Wraps the single shortcut in a one-element array, so a null shortcut becomes one empty
        /// entry rather than a null array.
        /// </summary>
        public static string PutShortcutInToolTip(string resourceString, IShortcut shortcut)
        {
            return PutShortcutsInToolTip(resourceString, [shortcut]);
        }
    }
}
