/*
 * Matte modes: alpha or luminosity, plain or inverted, or none.
 */
namespace WPFCommonFiles.DataTypes
{
    public enum MatteModes
    {
        None,
        Alpha,
        AlphaInvert,
        Luminosity,
        LuminosityInvert,
        NoMatte
    }
}
