namespace WPFCommonFiles.Transitions.Data;

/// <summary>
/// All is the zero value, so a default TransitionCategory is All, not None. The built-in transitions'
/// Movement, Objects and Stylized follow None, so the other categories keep their numbers.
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
    Movement,
    Objects,
    Stylized,
    ThreeD = ThreeDimensional
}
