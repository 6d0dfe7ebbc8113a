/*
 * Sections of callout properties, with Indeterminate meaning no single section.
 */
namespace WPFCommonFiles.DataTypes
{
    public enum CalloutPropretiesSection
    {
        RemixCallout,
        RemixArrowAndLine,
        Shape,
        SketchMotion,
        BlurAndHighlight,
        Keystroke,
        Indeterminate
    }
}
