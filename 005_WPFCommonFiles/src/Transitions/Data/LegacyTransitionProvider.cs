/*
 * Supplies a fixed built-in set of 31 transitions, each pairing an internal name with a resource
 * display name and one of five categories. The set is built once, when the type is initialized,
 * and every Provide call on any instance returns that same collection. Entries are sorted by
 * category name and then by internal name, and callers receive them in that order.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using NeverTranslateNS;
using WPFElementsRes.Properties;

#nullable enable

namespace WPFCommonFiles.Transitions.Data
{
    /// <summary>
    /// This type only returns a fixed table, and the attribute keeps it out of code-coverage
    /// measurement.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class LegacyTransitionProvider : ITransitionProvider
    {
        /// <summary>
        /// Static, so one collection backs every instance. Display names are read from the resource
        /// class once, at type initialization, so they keep the culture in effect at that moment
        /// even if it changes later.
        /// </summary>
        private static readonly IEnumerable<Transition> _transitions = CreateTransitions();

        /// <summary>
        /// Builds a Transition array with Fades 2, Movement 10, Objects 2, Stylized 5 and Wipes 12
        /// entries, for 31 in total.
        /// </summary>
        private static IEnumerable<Transition> CreateTransitions()
        {
            // Local helper that sets the fourth Transition constructor argument to null for every
            // entry, so each row below needs only name, display name and category.
            Transition Create(string name, string displayName, TransitionCategory category) 
            {
                return new Transition(name, displayName, category, null);
            }

            // TransitionTypeHelper maps names missing from its table to Barn.png. A name added
            // here without a row there therefore gets that image from the helper, and the array
            // order here is the order Provide hands out.
            return new Transition[]
            {
                Create(NeverTranslateClass.NeverTranslate("Fade"), Resources.IDS_Transition_Fade, TransitionCategory.Fades),
                Create(NeverTranslateClass.NeverTranslate("FadeThroughBlack"), Resources.IDS_Transition_Fade_Through_Black, TransitionCategory.Fades),
                Create(NeverTranslateClass.NeverTranslate("CircleStretch"), Resources.IDS_Transition_Circle_Stretch, TransitionCategory.Movement),
                Create(NeverTranslateClass.NeverTranslate("Flip"), Resources.IDS_Transition_Flip, TransitionCategory.Movement),
                Create(NeverTranslateClass.NeverTranslate("Fold"), Resources.IDS_Transition_Fold, TransitionCategory.Movement),
                Create(NeverTranslateClass.NeverTranslate("PageRoll"), Resources.IDS_Transition_Page_Roll, TransitionCategory.Movement),
                Create(NeverTranslateClass.NeverTranslate("PageTurn"), Resources.IDS_Transition_Page_Turn, TransitionCategory.Movement),
                Create(NeverTranslateClass.NeverTranslate("Ripple"), Resources.IDS_Transition_Ripple, TransitionCategory.Movement),
                Create(NeverTranslateClass.NeverTranslate("SlideLeft"), Resources.IDS_Transition_Slide_Left, TransitionCategory.Movement),
                Create(NeverTranslateClass.NeverTranslate("SlideRight"), Resources.IDS_Transition_Slide_Right, TransitionCategory.Movement),
                Create(NeverTranslateClass.NeverTranslate("Spiral"), Resources.IDS_Transition_Spiral, TransitionCategory.Movement),
                Create(NeverTranslateClass.NeverTranslate("Stretch"), Resources.IDS_Transition_Stretch, TransitionCategory.Movement),
                Create(NeverTranslateClass.NeverTranslate("CubeRotate"), Resources.IDS_Transition_Cube_Rotate, TransitionCategory.Objects),
                Create(NeverTranslateClass.NeverTranslate("SphericalSpin"), Resources.IDS_Transition_Whip_Spin, TransitionCategory.Objects),
                Create(NeverTranslateClass.NeverTranslate("Dissolve"), Resources.IDS_Transition_Dissolve, TransitionCategory.Stylized),
                Create(NeverTranslateClass.NeverTranslate("Glow"), Resources.IDS_Transition_Glow, TransitionCategory.Stylized),
                Create(NeverTranslateClass.NeverTranslate("Pixelate"), Resources.IDS_Transition_Pixelate, TransitionCategory.Stylized),
                Create(NeverTranslateClass.NeverTranslate("RadialBlur"), Resources.IDS_Transition_Radial_Blur, TransitionCategory.Stylized),
                Create(NeverTranslateClass.NeverTranslate("RandomDissolve"), Resources.IDS_Transition_Random_Dissolve, TransitionCategory.Stylized),
                Create(NeverTranslateClass.NeverTranslate("BarnDoor"), Resources.IDS_Transition_Barn, TransitionCategory.Wipes),
                Create(NeverTranslateClass.NeverTranslate("Blinds"), Resources.IDS_Transition_Blinds, TransitionCategory.Wipes),
                Create(NeverTranslateClass.NeverTranslate("CheckerBoard"), Resources.IDS_Transition_Checkerboard, TransitionCategory.Wipes),
                Create(NeverTranslateClass.NeverTranslate("CircleReveal"), Resources.IDS_Transition_Circle_Reveal, TransitionCategory.Wipes),
                Create(NeverTranslateClass.NeverTranslate("GradientWipe"), Resources.IDS_Transition_Gradient_Wipe, TransitionCategory.Wipes),
                Create(NeverTranslateClass.NeverTranslate("Inset"), Resources.IDS_Transition_Inset, TransitionCategory.Wipes),
                Create(NeverTranslateClass.NeverTranslate("Iris"), Resources.IDS_Transition_Iris, TransitionCategory.Wipes),
                Create(NeverTranslateClass.NeverTranslate("RadialWipe"), Resources.IDS_Transition_Radial_Wipe, TransitionCategory.Wipes),
                Create(NeverTranslateClass.NeverTranslate("RandomBars"), Resources.IDS_Transition_Random_Bars, TransitionCategory.Wipes),
                Create(NeverTranslateClass.NeverTranslate("Strips"), Resources.IDS_Transition_Strips, TransitionCategory.Wipes),
                Create(NeverTranslateClass.NeverTranslate("Wheel"), Resources.IDS_Transition_Wheel, TransitionCategory.Wipes),
                Create(NeverTranslateClass.NeverTranslate("ZigZag"), Resources.IDS_Transition_Zig_Zag, TransitionCategory.Wipes)
            };
        }

        /// <summary>
        /// Returns the shared array itself, not a copy. A caller that casts it to Transition[] and
        /// writes to it changes what every later caller and every instance receives.
        /// </summary>
        public IEnumerable<Transition> Provide()
        {
            return _transitions;
        }
    }
}
