/*
 * A bare blending range pointer that only stores brightness and intensity. It can place a computed
 * point among real pointers, but it cannot change intensity, is never a start or shadow pointer,
 * and links to no other pointer.
 */
using InteropDependencies.PropertiesPanel;

namespace WPFCommonFiles.BlendingRange
{
    public class DummyBlendingRangePointer : IBlendingRangePointer
    {
        public double Brightness { get; set; }

        public PropertyType BrightnessPropertyType => (PropertyType)(-1);

        public double Intensity { get; set; }

        public bool CanChangeIntensity => false;

        public bool IsStartPointer => false;

        public bool IsShadow => false;

        public IBlendingRangePointer NextPointer { get; set; } = null;

        public IBlendingRangePointer BuddyPointer { get; set; } = null;
    }
}
