/*
 * Reports a change to one media attribute, named by AttributeType, together with its new double
 * value.
 */
using WPFCommonFiles.DataTypes;
using InteropDependencies;
namespace WPFCommonFiles
{
    public class DoubleAttributeChangedEventArgs : TimelineMediaEventArgs
    {
        public AttributeType AttributeType { get; set; }
        public double Value { get; set; }
    }
}
