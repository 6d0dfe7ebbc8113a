using System.Diagnostics.CodeAnalysis;

namespace WPFCommonFiles
{
    // Enum to indicate the type of Animation event occurred
    // IMPORTANT: If changing the order of the enums below then make sure
    //            to make all corresponding changes in ManageEvents.cpp for
    //            'case WM_ANIMATION_EVENT:' section
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public enum AnimationEventAction
    {
        /// <summary>
        /// The native event handler relies on these ordinal values, so add entries only at the end.
        /// </summary>
        Invalid,
        AnimationAdded,
        AnimationRemoved,
        AnimationTimeChanged,
        AnimationValueChanged,
        AnimationInterpolaterChanged,
        Duration,
        Add = AnimationAdded,
        Remove = AnimationRemoved,
        Time = AnimationTimeChanged,
        Interpolator = AnimationInterpolaterChanged
    }
}
