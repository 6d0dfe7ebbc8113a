/*
 * Immutable record pairing a callout style, a type string and a file name; all three are set once
 * in the constructor.
 */
using InteropDependencies.Annotations;

namespace WPFCommonFiles.Annotations
{
    public class AnnotationData
    {
        public AnnotationData(CalloutStyle style, string type, string fileName)
        {
            Style = style;
            Type = type;
            FileName = fileName;
        }

        public CalloutStyle Style { get; }

        public string Type { get; }

        public string FileName { get; }
    }
}
