/*
 * Describes one named output size; ToString joins DisplayName with a text pattern filled in from
 * Width and Height, so the name and the size show together.
 */
using NeverTranslateNS;

namespace WPFCommonFiles.Exporter
{
    public class ExporterDimensionItem
    {
        public string DisplayName
        {
            get;
            set;
        }

        public int Width
        {
            get;
            set;
        }

        public int Height
        {
            get;
            set;
        }

        public override string ToString()
        {
            return DisplayName + string.Format(NeverTranslateClass.NeverTranslate(" ({0}x{1})"), Width, Height);
        }
    }
}
