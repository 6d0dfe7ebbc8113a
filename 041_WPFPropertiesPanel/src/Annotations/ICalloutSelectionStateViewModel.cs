/*
 * Contract for read-write flags, each named for one callout kind, plus a ResetState method; both
 * callout view models here take one in their constructor and expose it.
 */
namespace WPFPropertiesPanel.Annotations
{
    public interface ICalloutSelectionStateViewModel
    {
        bool HasRemixTextCallout { get; set; }
        bool HasRemixLineCallout { get; set; }
        bool HasRemixShapeCallout { get; set; }
        bool HasKeystrokeCallout { get; set; }
        bool HasSketchMotionCallout { get; set; }
        bool HasHighlightCallout { get; set; }
        bool HasBlurCallout { get; set; }
        bool HasSpotlightOrPixelateCallout { get; set; }

        void ResetState();
    }
}
