/*
 * Carries an annotation event as a set of argument objects, one property for each callout or shape
 * family plus one for text updates. Each property is an independent reference that starts out
 * null, and handlers read whichever ones the sender filled.
 */
using InteropDependencies;
using InteropDependencies.Annotations;
using System;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles
{
    /// <summary>
    /// Holds Information about an Annotation Event
    /// </summary>
    public class AnnotationEventArgs : EventArgs
    {
        public RemixCalloutEventArgs RemixCalloutArgs { get; set; }
        public RemixShapeEventArgs RemixShapeArgs { get; set; }
        public RemixLineEventArgs RemixLineArgs { get; set; }
        public KeystrokeCalloutEventArgs KeystrokeCalloutArgs { get; set; }
        public SketchMotionCalloutEventArgs SketchMotionCalloutArgs { get; set; }
        public HighlightCalloutEventArgs HighlightCalloutArgs { get; set; }
        public BlurCalloutEventArgs BlurCalloutArgs { get; set; }
        public SpotlightOrPixelateEventArgs SpotlightOrPixelateCalloutArgs { get; set; }
        /// <summary>
        /// Nothing here keeps more than one of these properties from being set at once.
        /// </summary>
        public TextUpdateEventArgs TextUpdateArgs { get; set; }
    }
}
