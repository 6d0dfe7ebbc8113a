/*
 * Adds an extension method that counts four canned animation types as smart tracking: correlation,
 * color, shape and face tracking.
 */
using WPFCommonFiles.DataTypes;
using CannedAnimationType = InteropDependencies.Animations.CannedAnimationType;

namespace WPFCommonFiles.Data_Types
{
    public static class SmartTypeExtensions
    {
        /// <summary>
        /// Any other value, including one outside the named enum members, yields false.
        /// </summary>
        public static bool IsSmartTrackingType(this CannedAnimationType type)
        {
            return type == CannedAnimationType.CorrelationTrackingType ||
                   type == CannedAnimationType.ColorTrackingType ||
                   type == CannedAnimationType.ShapeTrackingType ||
                   type == CannedAnimationType.FaceTrackingType;
        }
    }
}
