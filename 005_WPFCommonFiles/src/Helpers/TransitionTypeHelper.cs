/*
 * Maps a transition's internal name to the file name of its thumbnail image, using a private
 * static table of 32 entries. Null or empty input gives an empty string, a name found in the table
 * gives that entry's image name, and any other name falls back to Barn.png. The table's first 31
 * internal names are the same names LegacyTransitionProvider lists. The last entry, "Unknown", has
 * empty display and image names.
 */
using NeverTranslateNS;
using System;
using System.Linq;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Helpers
{
    /// <summary>
    /// Static class, so the table is built once per process, when the type is first used.
    /// </summary>
    public static class TransitionTypeHelper
    {

        /// <summary>
        /// Examples: "Fade" gives "Fade.png" and "" gives "". "fade" gives "Barn.png", because ==
        /// compares strings ordinally and case-sensitively, so it finds no match.
        /// </summary>
        public static string ThumbImageNameFromInternalName(string internalName)
        {
            // Checked first, so null or empty input returns an empty string instead of reaching
            // the Barn.png fallback below.
            if (string.IsNullOrEmpty(internalName))
            {
                // Null and empty both give this result, and so does the "Unknown" entry, so a
                // caller cannot tell these three cases apart from the returned value.
                return string.Empty;
            }
            else
            {
                // Each call is a linear scan of all 32 entries. SingleOrDefault throws
                // InvalidOperationException if two entries share an internal name, so internal
                // names in the table must stay unique. It returns null when nothing matches.
                var t = transitionArray.SingleOrDefault(td => td.InternalName == internalName);
                // An unmatched name gets the same file name that the BarnDoor entry uses.
                if (t == null)
                {
                    return NeverTranslateClass.NeverTranslate("Barn.png");
                }

                // "BarnDoor" returns "Barn.png" here. "Unknown" matches the last entry and returns
                // its empty ImageName, which differs from the Barn.png result for a name not in
                // the table.
                return t.ImageName;
            }
        }

        #region Private
        /// <summary>
        /// Built during type initialization. Display names are resource strings read once at that
        /// point, so they keep the culture in effect then. SphericalSpin takes its display name
        /// from the Whip_Spin resource.
        /// </summary>
        private static TransitionData[] transitionArray =
        {
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("BarnDoor"), DisplayName = Resources.IDS_Transition_Barn, ImageName = NeverTranslateClass.NeverTranslate("Barn.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("Blinds"), DisplayName = Resources.IDS_Transition_Blinds, ImageName = NeverTranslateClass.NeverTranslate("Blinds.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("CheckerBoard"), DisplayName = Resources.IDS_Transition_Checkerboard, ImageName = NeverTranslateClass.NeverTranslate("CheckerBoard.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("CircleReveal"), DisplayName = Resources.IDS_Transition_Circle_Reveal, ImageName = NeverTranslateClass.NeverTranslate("CircleReveal.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("CircleStretch"), DisplayName = Resources.IDS_Transition_Circle_Stretch, ImageName = NeverTranslateClass.NeverTranslate("CircleStretch.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("CubeRotate"), DisplayName = Resources.IDS_Transition_Cube_Rotate, ImageName = NeverTranslateClass.NeverTranslate("CubeRotate.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("Dissolve"), DisplayName = Resources.IDS_Transition_Dissolve, ImageName = NeverTranslateClass.NeverTranslate("Dissolve.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("Fade"), DisplayName = Resources.IDS_Transition_Fade, ImageName = NeverTranslateClass.NeverTranslate("Fade.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("FadeThroughBlack"), DisplayName = Resources.IDS_Transition_Fade_Through_Black, ImageName = NeverTranslateClass.NeverTranslate("FadeThroughBlack.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("Flip"), DisplayName = Resources.IDS_Transition_Flip, ImageName = NeverTranslateClass.NeverTranslate("Flip.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("Fold"), DisplayName = Resources.IDS_Transition_Fold, ImageName = NeverTranslateClass.NeverTranslate("Fold.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("Glow"), DisplayName = Resources.IDS_Transition_Glow, ImageName = NeverTranslateClass.NeverTranslate("Glow.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("GradientWipe"), DisplayName = Resources.IDS_Transition_Gradient_Wipe, ImageName = NeverTranslateClass.NeverTranslate("GradientWipe.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("Inset"), DisplayName = Resources.IDS_Transition_Inset, ImageName = NeverTranslateClass.NeverTranslate("Inset.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("Iris"), DisplayName = Resources.IDS_Transition_Iris, ImageName = NeverTranslateClass.NeverTranslate("Iris.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("PageRoll"), DisplayName = Resources.IDS_Transition_Page_Roll, ImageName = NeverTranslateClass.NeverTranslate("PageRoll.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("PageTurn"), DisplayName = Resources.IDS_Transition_Page_Turn, ImageName = NeverTranslateClass.NeverTranslate("PageTurn.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("Pixelate"), DisplayName = Resources.IDS_Transition_Pixelate, ImageName = NeverTranslateClass.NeverTranslate("Pixelate.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("RadialBlur"), DisplayName = Resources.IDS_Transition_Radial_Blur, ImageName = NeverTranslateClass.NeverTranslate("RadialBlur.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("RadialWipe"), DisplayName = Resources.IDS_Transition_Radial_Wipe, ImageName = NeverTranslateClass.NeverTranslate("RadialWipe.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("RandomBars"), DisplayName = Resources.IDS_Transition_Random_Bars, ImageName = NeverTranslateClass.NeverTranslate("RandomBars.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("RandomDissolve"), DisplayName = Resources.IDS_Transition_Random_Dissolve, ImageName = NeverTranslateClass.NeverTranslate("RandomDissolve.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("Ripple"), DisplayName = Resources.IDS_Transition_Ripple, ImageName = NeverTranslateClass.NeverTranslate("Ripple.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("SlideLeft"), DisplayName = Resources.IDS_Transition_Slide_Left, ImageName = NeverTranslateClass.NeverTranslate("SlideLeft.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("SlideRight"), DisplayName = Resources.IDS_Transition_Slide_Right, ImageName = NeverTranslateClass.NeverTranslate("SlideRight.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("SphericalSpin"), DisplayName = Resources.IDS_Transition_Whip_Spin, ImageName = NeverTranslateClass.NeverTranslate("SphericalSpin.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("Spiral"), DisplayName = Resources.IDS_Transition_Spiral, ImageName = NeverTranslateClass.NeverTranslate("Spiral.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("Stretch"), DisplayName = Resources.IDS_Transition_Stretch, ImageName = NeverTranslateClass.NeverTranslate("Stretch.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("Strips"), DisplayName = Resources.IDS_Transition_Strips, ImageName = NeverTranslateClass.NeverTranslate("Strips.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("Wheel"), DisplayName = Resources.IDS_Transition_Wheel, ImageName = NeverTranslateClass.NeverTranslate("Wheel.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("ZigZag"), DisplayName = Resources.IDS_Transition_Zig_Zag, ImageName = NeverTranslateClass.NeverTranslate("ZigZag.png") },
            new TransitionData{ InternalName = NeverTranslateClass.NeverTranslate("Unknown"), DisplayName = String.Empty, ImageName = String.Empty}
        };
        /// <summary>
        /// Private row type whose properties only the array initializer above sets.
        /// </summary>
        private class TransitionData
        {
            /// <summary>
            /// Lookup key, compared with == against the caller's name; it must be unique across the
            /// table.
            /// </summary>
            public string InternalName { get; set; }
            /// <summary>
            /// Localized label from the resource class; empty for the Unknown entry.
            /// </summary>
            public string DisplayName { get; set; }
            /// <summary>
            /// Thumbnail file name that the lookup returns; empty for the Unknown entry.
            /// </summary>
            public string ImageName { get; set; }
        };
        #endregion
    }
}
