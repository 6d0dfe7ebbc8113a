using System;
using InteropDependencies.Annotations;
using InteropDependencies;
namespace WPFCommonFiles
{
    /// <summary>
    /// Holds Information about an Annotation Preset Created Event
    /// </summary>
    public class AnnotationPresetCreatedEventArgs : EventArgs
    {
        /// <summary>
        /// Path of the annotation file saved as a preset; Type tells which callout kind it holds.
        /// </summary>
        public string AnnotationPath { get; set; }
        public CalloutType Type { get; set; }
    }
}
