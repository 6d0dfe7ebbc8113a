namespace InteropDependencies.Animations
{
    /// <summary>
    /// The animations the engine can apply to a media in one step, as listed in the animations tool; the tracking types follow a tracked region of the media.
    /// </summary>
    public enum CannedAnimationType
    {
        None,
        Custom,
        SmartFocus,
        CombinePreset,
        SmartTracking0,
        SmartTracking1,
        SmartTracking2,
        SmartTracking3,
        CorrelationTrackingType,
        ColorTrackingType,
        ShapeTrackingType,
        FaceTrackingType,
        CH2DRS_AnimationTypeRandom,
        CH2DRS_AnimationTypePan,
        CH2DRS_AnimationTypePopIn,
        CH2DRS_AnimationTypeZoomInOut,
        CH2DRS_AnimationTypeFlyZoom,
        CH2DRS_AnimationTypeFlyZoomIn,
        CH2DRS_AnimationTypeFlyInFromLeft,
        CH2DRS_AnimationTypeFlyInFromRight,
        CH2DRS_AnimationTypeFadeInRight,
        CH2DRS_AnimationTypeFadeOutLeft,
        kCannedAnimationType_Unknown,
        kCannedAnimationType_Custom,
        kCannedAnimationType_FullOpacity,
        kCannedAnimationType_NoOpacity,
        kCannedAnimationType_TiltLeft,
        kCannedAnimationType_TiltRight,
        kCannedAnimationType_SmartFocus,
        kCannedAnimationType_ScaleUp,
        kCannedAnimationType_ScaleDown,
        kCannedAnimationType_ScaleToFit,
        kCannedAnimationType_Restore
    }
}
