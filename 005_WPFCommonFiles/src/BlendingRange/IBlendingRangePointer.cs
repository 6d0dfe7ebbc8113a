using InteropDependencies.PropertiesPanel;

namespace WPFCommonFiles.BlendingRange
{
    /// <summary>
    /// One of the four points of a blending range: the start or end of its shadow or highlight
    /// ramp, with the brightness it sits at and the intensity it applies.
    /// </summary>
    public interface IBlendingRangePointer
    {
        double Brightness { get; set; }

        PropertyType BrightnessPropertyType { get; }

        double Intensity { get; set; }

        bool CanChangeIntensity { get; }

        bool IsStartPointer { get; }

        bool IsShadow { get; }

        IBlendingRangePointer NextPointer { get; set; }

        IBlendingRangePointer BuddyPointer { get; set; }
    }
}
