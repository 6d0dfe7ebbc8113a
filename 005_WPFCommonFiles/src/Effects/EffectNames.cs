/*
 * Effect identifier strings. Many values differ from their constant names: ColorTint is "Tonal",
 * OutlineEdges is "Sketch", CursorHighlight is "CursorHilight" and AudioCompression is
 * "WinCompression". When tracing an effect through data, search for the value, not the constant
 * name. Some values end in "Effect" and others do not, so no suffix rule holds across the class.
 */
namespace WPFCommonFiles.Effects
{
    /// <summary>
    /// This class defines strings that define names of effects that are
    /// intrinsic to the editor. There are more effect names defined
    /// in the Effects.csv file in the Engine, but that file is not
    /// easily accessible from all projects in this repo.
    /// </summary>
    public static class EffectNames
    {
        public const string DropShadow = "DropShadow";
        public const string Border = "Border";
        public const string Colorize = "Colorize";
        public const string ColorAdjustment = "ColorAdjustment";
        public const string ChromaKey = "ChromaKey";
        public const string DeviceFrame = "DeviceFrameEffect";
        public const string Glow = "Glow";
        public const string ColorTint = "Tonal";
        /// <summary>
        /// ClipSpeed and HotSpot are the only values here that contain a space, so any code that
        /// splits or trims these strings must keep the space.
        /// </summary>
        public const string ClipSpeed = "Clip Speed";
        public const string HotSpot = "Hot Spot";
        public const string CornerRounding = "RoundCorners";
        public const string MediaMatte = "MediaMatte";
        public const string MotionBlur = "MotionBlur";
        public const string ColorLUT = "LutEffect";
        public const string Spotlight = "Spotlight";
        public const string OutlineEdges = "Sketch";
        public const string BlendMode = "BlendModeEffect";
        public const string CursorPath = "CursorPath";
        public const string BlurRegion = "BlurRegion";
        public const string FreezeRegion = "FreezeRegion";
        public const string BackgroundRemoval = "BackgroundRemoval";
        public const string Pixelate = "Pixelate";
        public const string MediaPath = "MediaPath";
        public const string Mask = "Mask";
        public const string Tiling = "Tiling";
        public const string NoiseRemoval = "NoiseReduction";
        /// <summary>
        /// A value distinct from NoiseRemoval's "NoiseReduction", so matching one never matches the
        /// other.
        /// </summary>
        public const string AINoiseRemoval = "VSTEffect-DFN3NoiseRemoval";
        public const string AudioCompression = "WinCompression";
        public const string AudioFadeIn = "AudioFadeIn";
        public const string AudioFadeOut = "AudioFadeOut";
        public const string AudioEmphasize = "Emphasize";
        public const string CursorHighlight = "CursorHilight";
        public const string CursorMagnify = "CursorMagnify";
        public const string CursorSpotlight = "CursorSpotlight";
        public const string CursorSmoothing = "CursorSmoothing";
        public const string CursorColor = "CursorColor";
        public const string CursorShadow = "CursorShadow";
        public const string CursorGlow = "CursorGlow";
        public const string CursorScale = "CursorScale";
        public const string CursorMotionBlur = "CursorMotionBlur";
        public const string CursorPhysics = "CursorPhysics";
        /// <summary>
        /// The cursor effect values from CursorHighlight through CursorPhysics all begin with
        /// "Cursor", but this one is just "Gradient". A "Cursor" prefix check therefore misses it.
        /// </summary>
        public const string CursorGradient = "Gradient";
        /// <summary>
        /// Left and right click constants come in eleven matching pairs whose values differ only in
        /// the "Left" or "Right" prefix. For example, "LeftClickZoom" pairs with "RightClickZoom".
        /// </summary>
        public const string LeftClickRings = "LeftClickRings";
        public const string LeftClickRipple = "LeftClickRipple";
        public const string LeftClickWarp = "LeftClickWarp";
        public const string LeftClickTarget = "LeftClickTarget";
        public const string LeftClickScope = "LeftClickScope";
        public const string LeftClickSound = "LeftClickSound";
        public const string LeftClickScaling = "LeftClickScaling";
        public const string LeftClickBurst1 = "LeftClickBurst1";
        public const string LeftClickBurst2 = "LeftClickBurst2";
        public const string LeftClickBurst3 = "LeftClickBurst3";
        public const string LeftClickBurst4 = "LeftClickBurst4";
        public const string LeftClickZoom = "LeftClickZoom";
        public const string RightClickRings = "RightClickRings";
        public const string RightClickRipple = "RightClickRipple";
        public const string RightClickWarp = "RightClickWarp";
        public const string RightClickTarget = "RightClickTarget";
        public const string RightClickScope = "RightClickScope";
        public const string RightClickSound = "RightClickSound";
        public const string RightClickScaling = "RightClickScaling";
        public const string RightClickBurst1 = "RightClickBurst1";
        public const string RightClickBurst2 = "RightClickBurst2";
        public const string RightClickBurst3 = "RightClickBurst3";
        public const string RightClickBurst4 = "RightClickBurst4";
        public const string RightClickZoom = "RightClickZoom";
        /// <summary>
        /// "FrameEffect" and DeviceFrame's "DeviceFrameEffect" are separate values; an equality
        /// test on one misses the other, while a "FrameEffect" substring test matches both.
        /// </summary>
        public const string LegacyDeviceFrame = "FrameEffect";
        public const string Keystroke = "Keystroke";
        public const string Reflection = "Reflection";
        public const string Sepia = "Sepia";
        public const string WindowSpotlight = "FrontMostWindowHighlight";
        /// <summary>
        /// The six gesture values are camel-case with a "GestureEffect" suffix, unlike the
        /// Pascal-case values above.
        /// </summary>
        public const string DoubleTap = "doubleTapGestureEffect";
        public const string Pan = "panGestureEffect";
        public const string Pinch = "pinchGestureEffect";
        public const string Swipe = "swipeGestureEffect";
        public const string Tap = "tapGestureEffect";
        public const string TapAndHold = "tapAndHoldGestureEffect";
        /// <summary>
        /// These three values differ from their constant names: "Declicker", "Declipper", and
        /// "DynamicsProcessor" with an extra "s".
        /// </summary>
        public const string ClickingReduction = "Declicker";
        public const string ClippingReduction = "Declipper";
        public const string DynamicProcessor = "DynamicsProcessor";
        public const string Pitch = "Pitch";
        public const string SourceEffect = "SourceEffect";
        /// <summary>
        /// These values do not carry the "SourceEffect" prefix; only the constant names group them
        /// with SourceEffect.
        /// </summary>
        public const string SourceEffect_sourceType = "sourceFileType";
        public const string SourceEffect_Lottie = "Lottie";
        public const string SourceEffect_TSCShaderVid = "tscshadervid";
    }
}
