/*
 * Annotation tabs with values 0 to 5, Callouts first; IAnnotationManager shows one through
 * ShowAnnotationTab.
 */
namespace WPFCamtasia.ToolPanel.Annotations
{
    public enum AnnotationTab
    {
        Callouts = 0,
        Arrows,
        Shapes,
        BlurHighlight,
        SketchMotion,
        Keystrokes
    }
}
