/*
 * Transition effects in alphabetical order, with implicit values from zero, so BarnDoor is 0 and
 * ZigZag is 30. Adding a kind in the middle of the list shifts every later value.
 */
namespace WPFCommonFiles.DataTypes
{
    public enum TransitionKind
    {
        // Normal transition kinds start here
        BarnDoor,
        Blinds,
        CheckerBoard,
        CircleReveal,
        CircleStretch,
        CubeRotate,

        Dissolve,
        Fade,
        FadeThroughBlack,
        Flip,
        Fold,

        Glow,
        GradientWipe,

        Inset,
        Iris,

        PageRoll,
        PageTurn,
        Pixelate,

        RadialBlur,
        RadialWipe,
        RandomBars,
        RandomDissolve,
        Ripple,

        SlideLeft,
        SlideRight,
        SphericalSpin,
        Spiral,
        Stretch,
        Strips,

        Wheel,
        ZigZag
    }
}
