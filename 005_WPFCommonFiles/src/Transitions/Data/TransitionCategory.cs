namespace WPFCommonFiles.Transitions.Data;

/// <summary>
/// All is the zero value and None is last, so a default TransitionCategory is All, not None.
/// </summary>
public enum TransitionCategory
{
    All,
    ThreeDimensional,
    Blurs,
    Divisions,
    Fades,
    Radial,
    Solids,
    Splits,
    Wipes,
    None,
    ThreeD = ThreeDimensional
}
