using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using InteropDependencies.Effects;

namespace WPFCommonFiles.Effects;

/// <summary>
/// Defines collections of EffectDef structures describing the capabilities of each effect provided by the application.
/// </summary>
/// <remarks>
/// Information defined in this manner - hard coded, without reference to external resources or dependencies - allows
/// users of this information to make preliminary decisions. By composing this information contextually, with other pieces
/// of information about effects, the application can reconstitute application-wide effects knowledge. This allows us to
/// divide responsibility for full effects knowledge out to different dependencies, by providing a modular location to
/// describe effects.
/// </remarks>
[ExcludeFromCodeCoverage]
public static class EffectCollections
{
    #region Non-behaviors and Non-captions        

    /// <summary>
    /// Drop shadow effect definition
    /// </summary>
    public static EffectDef DropShadowDef { get; } = new("DropShadow", "categoryVisualEffects");

    /// <summary>
    /// Gets the border effect definition
    /// </summary>
    public static EffectDef BorderDef { get; } = new("Border", "categoryVisualEffects");

    /// <summary>
    /// Colorize effect definition
    /// </summary>
    public static EffectDef ColorizeDef { get; } = new("Colorize", "categoryVisualEffects");

    /// <summary>
    /// ColorAdjustment effect definition
    /// </summary>
    public static EffectDef ColorAdjustmentDef { get; } = new("ColorAdjustment", "categoryVisualEffects");

    /// <summary>
    /// ChromaKey effect definition
    /// </summary>
    public static EffectDef ChromaKeyDef { get; } = new("ChromaKey", "categoryVisualEffects");

    /// <summary>
    /// DeviceFrame effect definition
    /// </summary>
    public static EffectDef DeviceFrameDef { get; } = new("DeviceFrameEffect", "categoryVisualEffects");

    /// <summary>
    /// Gets Glow effect definition
    /// </summary>
    public static EffectDef GlowDef { get; } = new("Glow", "categoryVisualEffects");

    /// <summary>
    /// ColorTint effect definition
    /// </summary>
    public static EffectDef ColorTintDef { get; } = new("Tonal", "categoryVisualEffects");

    /// <summary>
    /// Clip Speed effect definition
    /// </summary>
    public static EffectDef ClipSpeedDef { get; } = new("Clip Speed", "categoryVisualEffects");

    /// <summary>
    /// Hot Spot effect definition
    /// </summary>
    public static EffectDef HotSpotDef { get; } = new("Hot Spot", "categoryVisualEffects");

    /// <summary>
    /// Gets CornerRounding effect definition
    /// </summary>
    public static EffectDef CornerRoundingDef { get; } = new("RoundCorners", "categoryVisualEffects");

    /// <summary>
    /// Mask Effect definition
    /// </summary>
    public static EffectDef MaskDef { get; } = new("Mask", "categoryVisualEffects");

    /// <summary>
    /// Media matte effect definition
    /// </summary>
    public static EffectDef MediaMatteDef { get; } = new("MediaMatte", "categoryVisualEffects");

    /// <summary>
    /// Motion blur effect definition
    /// </summary>
    public static EffectDef MotionBlurDef { get; } = new("MotionBlur", "categoryVisualEffects");

    /// <summary>
    /// Color Look-Up-Table(LUT) effect definition
    /// </summary>
    public static EffectDef ColorLUTDef { get; } = new("LutEffect", "categoryVisualEffects");

    /// <summary>
    /// Spotlight effect definition
    /// </summary>
    public static EffectDef SpotlightDef { get; } = new("Spotlight", "categoryVisualEffects");

    /// <summary>
    /// OutlineEdges effect definition
    /// </summary>
    public static EffectDef OutlineEdgesDef { get; } = new("Sketch", "categoryVisualEffects");

    /// <summary>
    /// BlendMode effect definition
    /// </summary>
    public static EffectDef BlendModeDef { get; } = new("BlendModeEffect", "categoryVisualEffects");

    /// <summary>
    /// BlurRegion effect definition
    /// </summary>
    public static EffectDef BlurRegionDef { get; } = new("BlurRegion", "categoryVisualEffects");

    /// <summary>
    /// Freeze Region effect definition
    /// </summary>
    public static EffectDef FreezeRegionDef { get; } = new("FreezeRegion", "categoryVisualEffects");

    /// <summary>
    /// Background Removal effect (display on white, display on black, or display on transparent) effect definition
    /// </summary>
    public static EffectDef BackgroundRemovalDef { get; } = new("BackgroundRemoval", "categoryVisualEffects");

    /// <summary>
    /// Media Path effect definition
    /// </summary>
    public static EffectDef MediaPathDef { get; } = new("MediaPath", "categoryVisualEffects");

    /// <summary>
    /// Reflection effect definition
    /// </summary>
    public static EffectDef ReflectionDef { get; } = new("Reflection", "categoryVisualEffects");

    /// <summary>
    /// Tiling effect definition
    /// </summary>
    public static EffectDef TilingDef { get; } = new("Tiling", "categoryVisualEffects");
    #endregion

    #region Audio Effects
    /// <summary>
    /// AI noise removal effect definition
    /// </summary>
    public static EffectDef AINoiseRemovalDef { get; } = new("VSTEffect-DFN3NoiseRemoval", "categoryAudioEffects");

    /// <summary>
    /// Noise-removal Effect definition
    /// </summary>
    public static EffectDef NoiseRemovalDef { get; } = new("NoiseReduction", "categoryAudioEffects");

    /// <summary>
    /// Audio compression definition
    /// </summary>
    public static EffectDef AudioCompressionDef { get; } = new("WinCompression", "categoryAudioEffects");

    /// <summary>
    /// Audio fade-in effect definition
    /// </summary>
    public static EffectDef AudioFadeInDef { get; } = new("AudioFadeIn", "categoryAudioEffects");

    /// <summary>
    /// Audio fade-out effect definition
    /// </summary>
    public static EffectDef AudioFadeOutDef { get; } = new("AudioFadeOut", "categoryAudioEffects");

    /// <summary>
    /// Audio Emphasize effect definition
    /// </summary>
    public static EffectDef AudioEmphasizeDef { get; } = new("Emphasize", "categoryAudioEffects");

    #endregion

    #region Cursor Effects
    /// <summary>
    /// Cursor Highlight effect definition
    /// </summary>
    public static EffectDef CursorHighlightDef { get; } = new("CursorHilight", "categoryCursorEffects");

    /// <summary>
    /// Cursor Magnification effect definition
    /// </summary>
    public static EffectDef CursorMagnifyDef { get; } = new("CursorMagnify", "categoryCursorEffects");

    /// <summary>
    /// Cursor Spotlight effect definition
    /// </summary>
    public static EffectDef CursorSpotlightDef { get; } = new("CursorSpotlight", "categoryCursorEffects");

    /// <summary>
    /// Cursor Smoothing effect definition
    /// </summary>
    public static EffectDef CursorSmoothingDef { get; } = new("CursorSmoothing", "categoryCursorEffects");

    /// <summary>
    /// Cursor Path effect definition
    /// </summary>
    public static EffectDef CursorPathDef { get; } = new("CursorPath", "categoryCursorEffects");

    /// <summary>
    /// Cursor Color effect definition
    /// </summary>
    public static EffectDef CursorColorDef { get; } = new("CursorColor", "categoryCursorEffects");

    /// <summary>
    /// Cursor Shadow effect definition
    /// </summary>
    public static EffectDef CursorShadowDef { get; } = new("CursorShadow", "categoryCursorEffects");

    /// <summary>
    /// Cursor Glow effect definition
    /// </summary>
    public static EffectDef CursorGlowDef { get; } = new("CursorGlow", "categoryCursorEffects");

    /// <summary>
    /// Cursor Motion blur effect definition
    /// </summary>
    public static EffectDef CursorMotionBlurDef { get; } = new("CursorMotionBlur", "categoryCursorEffects");

    /// <summary>
    /// Cursor Physics effect definition
    /// </summary>
    public static EffectDef CursorPhysicsDef { get; } = new("CursorPhysics", "categoryCursorEffects");
    #endregion

    #region Cursor LeftClick Effects
    /// <summary>
    /// Left-Click Ring(s) effect definition
    /// </summary>
    public static EffectDef LeftClickRingsDef { get; } = new("LeftClickRings", "categoryClickEffects");

    /// <summary>
    /// Left-Click Ripple effect definition
    /// </summary>
    public static EffectDef LeftClickRippleDef { get; } = new("LeftClickRipple", "categoryClickEffects");

    /// <summary>
    /// Left-Click Warp effect definition
    /// </summary>
    public static EffectDef LeftClickWarpDef { get; } = new("LeftClickWarp", "categoryClickEffects");

    /// <summary>
    /// Left-Click Target effect definition
    /// </summary>
    public static EffectDef LeftClickTargetDef { get; } = new("LeftClickTarget", "categoryClickEffects");

    /// <summary>
    /// Left-Click Scope effect definition
    /// </summary>
    public static EffectDef LeftClickScopeDef { get; } = new("LeftClickScope", "categoryClickEffects");

    /// <summary>
    /// Left-Click Sound effect definition
    /// </summary>
    public static EffectDef LeftClickSoundDef { get; } = new("LeftClickSound", "categoryClickEffects");

    /// <summary>
    /// Left-Click Grow/Shrink effect definition
    /// </summary>
    public static EffectDef LeftClickScalingDef { get; } = new("LeftClickScaling", "categoryClickEffects");
    #endregion

    #region Cursor RightClick Effects
    /// <summary>
    /// Right-Click Ring(s) effect definition
    /// </summary>
    public static EffectDef RightClickRingsDef { get; } = new("RightClickRings", "categoryClickEffects");

    /// <summary>
    /// Right-Click Ripple effect definition
    /// </summary>
    public static EffectDef RightClickRippleDef { get; } = new("RightClickRipple", "categoryClickEffects");

    /// <summary>
    /// Right-Click Warp effect definition
    /// </summary>
    public static EffectDef RightClickWarpDef { get; } = new("RightClickWarp", "categoryClickEffects");

    /// <summary>
    /// Right-Click Target effect definition
    /// </summary>
    public static EffectDef RightClickTargetDef { get; } = new("RightClickTarget", "categoryClickEffects");

    /// <summary>
    /// Right-Click Scope effect definition
    /// </summary>
    public static EffectDef RightClickScopeDef { get; } = new("RightClickScope", "categoryClickEffects");

    /// <summary>
    /// Right-Click Sound effect definition
    /// </summary>
    public static EffectDef RightClickSoundDef { get; } = new("RightClickSound", "categoryClickEffects");

    /// <summary>
    /// Right-Click Grow/Shrink effect definition
    /// </summary>
    public static EffectDef RightClickScalingDef { get; } = new("RightClickScaling", "categoryClickEffects");
    #endregion

    #region Miscellaneous Effects
    /// <summary>
    /// Unknown effect definition
    /// </summary>
    public static EffectDef UnknownEffect { get; } = new(string.Empty, string.Empty);
    #endregion

    #region Behaviors
    /// <summary>
    /// Drifting Effect definition
    /// </summary>
    public static EffectDef DriftingBehaviorDef { get; } = new("drifting", "categoryBehaviors");

    /// <summary>
    /// Fade Effect definition
    /// </summary>
    public static EffectDef FadeBehaviorDef { get; } = new("fade", "categoryBehaviors");

    /// <summary>
    /// Jump and Fall Effect definition
    /// </summary>
    public static EffectDef JumpAndFallBehaviorDef { get; } = new("jumpAndFall", "categoryBehaviors");

    /// <summary>
    /// Pop Up Effect definition
    /// </summary>
    public static EffectDef PopUpBehaviorDef { get; } = new("popUp", "categoryBehaviors");

    /// <summary>
    /// Pulsating Effect definition
    /// </summary>
    public static EffectDef PulsatingBehaviorDef { get; } = new("pulsating", "categoryBehaviors");

    /// <summary>
    /// Reveal Effect definition
    /// </summary>
    public static EffectDef RevealBehaviorDef { get; } = new("reveal", "categoryBehaviors");

    /// <summary>
    /// Scale Effect definition
    /// </summary>
    public static EffectDef ScaleBehaviorDef { get; } = new("scale", "categoryBehaviors");

    /// <summary>
    /// Shifting Effect definition
    /// </summary>
    public static EffectDef ShiftingBehaviorDef { get; } = new("shifting", "categoryBehaviors");

    /// <summary>
    /// Sliding Effect definition
    /// </summary>
    public static EffectDef SlidingBehaviorDef { get; } = new("sliding", "categoryBehaviors");

    /// <summary>
    /// Explode Effect definition
    /// </summary>
    public static EffectDef ExplodeBehaviorDef { get; } = new("explode", "categoryBehaviors");

    /// <summary>
    /// FlyIn Effect definition
    /// </summary>
    public static EffectDef FlyInBehaviorDef { get; } = new("flyIn", "categoryBehaviors");

    /// <summary>
    /// Tremble Effect definition
    /// </summary>
    public static EffectDef TrembleBehaviorDef { get; } = new("tremble", "categoryBehaviors");

    /// <summary>
    /// Wiggle Effect definition
    /// </summary>
    public static EffectDef WiggleBehaviorDef { get; } = new("wiggle", "categoryBehaviors");
    #endregion

    #region Captions
    /// <summary>
    /// Block Caption effect definition for Preset 1
    /// </summary>
    public static EffectDef BlockCaptionDef1 { get; } = new("blockPreset1", "caption");

    /// <summary>
    /// Block Caption effect definition for Preset 2
    /// </summary>
    public static EffectDef BlockCaptionDef2 { get; } = new("blockPreset2", "caption");

    /// <summary>
    /// Block Caption effect definition for Preset 3
    /// </summary>
    public static EffectDef BlockCaptionDef3 { get; } = new("blockPreset3", "caption");

    /// <summary>
    /// Block Caption effect definition for Preset 4
    /// </summary>
    public static EffectDef BlockCaptionDef4 { get; } = new("blockPreset4", "caption");

    /// <summary>
    /// Block Caption effect definition for Preset 5
    /// </summary>
    public static EffectDef BlockCaptionDef5 { get; } = new("blockPreset5", "caption");

    /// <summary>
    /// Block Caption effect definition for Preset 6
    /// </summary>
    public static EffectDef BlockCaptionDef6 { get; } = new("blockPreset6", "caption");

    /// <summary>
    /// Block Caption effect definition for Preset 7
    /// </summary>
    public static EffectDef BlockCaptionDef7 { get; } = new("blockPreset7", "caption");

    /// <summary>
    /// Block Caption effect definition for Preset 8
    /// </summary>
    public static EffectDef BlockCaptionDef8 { get; } = new("blockPreset8", "caption");
    #endregion

    #region EffectDef Collections
    /// <summary>
    /// Non-behavior, non-caption effect definitions
    /// </summary>
    public static IEnumerable<EffectDef> DefaultVisualEffects { get; } = PopulateDefaultVisualEffects();

    /// <summary>
    /// Builds the visual list once. The static properties above must stay declared before this
    /// collection, because static auto-property initializers run in textual order. Moving a
    /// definition below this point would leave its entry unset when the list is built.
    /// </summary>
    private static IEnumerable<EffectDef> PopulateDefaultVisualEffects()
    {
        // CursorPathDef belongs to "categoryCursorEffects" but also appears here, so it is listed
        // with the visual effects as well as the cursor effects. NoiseRemovalDef, the click
        // effects and UnknownEffect are not part of this list.
        return new List<EffectDef>
        {
            DropShadowDef,
            BorderDef,
            ColorizeDef,
            ColorAdjustmentDef,
            ChromaKeyDef,
            DeviceFrameDef,
            GlowDef,
            ColorTintDef,
            ClipSpeedDef,
            HotSpotDef,
            CornerRoundingDef,
            MediaMatteDef,
            MotionBlurDef,
            ColorLUTDef,
            SpotlightDef,
            OutlineEdgesDef,
            BlendModeDef,
            CursorPathDef,
            BlurRegionDef,
            FreezeRegionDef,
            BackgroundRemovalDef,
            MediaPathDef,
            ReflectionDef,
            MaskDef,
            TilingDef
        };
    }

    /// <summary>
    /// Audio effect definitions
    /// </summary>
    public static IEnumerable<EffectDef> DefaultAudioEffects { get; } = PopulateDefaultAudioEffects();

    /// <summary>
    /// Builds the audio list once, and its result is shared by every reader of DefaultAudioEffects.
    /// It depends on the audio definitions and ClipSpeedDef already being initialised above.
    /// </summary>
    private static IEnumerable<EffectDef> PopulateDefaultAudioEffects()
    {
        // ClipSpeedDef is listed here even though its category is "categoryVisualEffects", so it
        // shows up in both the visual and the audio sets. NoiseRemovalDef ("NoiseReduction") is
        // declared as an audio definition but is not included.
        return new List<EffectDef>
        {
            AINoiseRemovalDef,
            AudioCompressionDef,
            AudioFadeInDef,
            AudioFadeOutDef,
            ClipSpeedDef,
            AudioEmphasizeDef
        };
    }

    /// <summary>
    /// Cursor effect definitions
    /// </summary>
    public static IEnumerable<EffectDef> DefaultCursorEffects { get; } = PopulateDefaultCursorEffects();

    /// <summary>
    /// Builds the cursor list once. CursorPathDef is the same instance that the visual list holds,
    /// so the two sets overlap on that entry.
    /// </summary>
    private static IEnumerable<EffectDef> PopulateDefaultCursorEffects()
    {
        // The returned List is exposed only as IEnumerable, yet it is a single shared instance. A
        // caller that casts it back to List and changes it would change it for every other reader
        // too.
        return new List<EffectDef>
        {
            CursorHighlightDef,
            CursorMagnifyDef,
            CursorSpotlightDef,
            CursorSmoothingDef,
            CursorPathDef,
            CursorColorDef,
            CursorShadowDef,
            CursorGlowDef,
            CursorMotionBlurDef,
            CursorPhysicsDef
        };
    }

    /// <summary>
    /// Left-Click Cursor effect definitions
    /// </summary>
    public static IEnumerable<EffectDef> DefaultLeftClickCursorEffects { get; } = PopulateDefaultLeftClickCursorEffects();

    /// <summary>
    /// Builds the left-click list once. Both click lists use "categoryClickEffects", which the
    /// brush converter does not map, so these effects fall back to "EffectUnsupportedBrush" there.
    /// </summary>
    private static IEnumerable<EffectDef> PopulateDefaultLeftClickCursorEffects()
    {
        // The order of entries here is the order that enumerating DefaultLeftClickCursorEffects
        // yields.
        return new List<EffectDef>
        {
            LeftClickRingsDef,
            LeftClickRippleDef,
            LeftClickWarpDef,
            LeftClickTargetDef,
            LeftClickScopeDef,
            LeftClickSoundDef,
            LeftClickScalingDef
        };
    }

    /// <summary>
    /// Right-Click Cursor effect definitions
    /// </summary>
    public static IEnumerable<EffectDef> DefaultRightClickCursorEffects { get; } = PopulateDefaultRightClickCursorEffects();

    /// <summary>
    /// Mirrors the left-click list entry for entry, with the same order and the same category.
    /// </summary>
    private static IEnumerable<EffectDef> PopulateDefaultRightClickCursorEffects()
    {
        // Keep this list in step with the left-click list. Each right-click name also has its own
        // display-name entry in EffectDisplayNameFinder.
        return new List<EffectDef>
        {
            RightClickRingsDef,
            RightClickRippleDef,
            RightClickWarpDef,
            RightClickTargetDef,
            RightClickScopeDef,
            RightClickSoundDef,
            RightClickScalingDef
        };
    }

    /// <summary>
    /// Behavior effect definitions
    /// </summary>
    public static IEnumerable<EffectDef> DefaultBehaviorEffects { get; } = PopulateDefaultBehaviorEffects();

    /// <summary>
    /// Builds the behavior list once. Behavior names are camelCase, unlike most other model names,
    /// and they must match the lower-case-first keys in EffectDisplayNameFinder.
    /// </summary>
    private static IEnumerable<EffectDef> PopulateDefaultBehaviorEffects()
    {
        // The enumeration order here differs from the declaration order above. It is this list's
        // order that enumeration yields.
        return new List<EffectDef>
        {
            DriftingBehaviorDef,
            FadeBehaviorDef,
            JumpAndFallBehaviorDef,
            PopUpBehaviorDef,
            PulsatingBehaviorDef,
            RevealBehaviorDef,
            ScaleBehaviorDef,
            ShiftingBehaviorDef,
            SlidingBehaviorDef,
            ExplodeBehaviorDef,
            FlyInBehaviorDef,
            TrembleBehaviorDef,
            WiggleBehaviorDef
        };
    }

    /// <summary>
    /// Captions Presets effect definitions
    /// </summary>
    public static IEnumerable<EffectDef> DefaultDynamicCaptions { get; } = PopulateDefaultDynamicCaptions();

    /// <summary>
    /// Builds the caption preset list once. These definitions use the category "caption", which the
    /// brush converter maps to "CaptionsBrush".
    /// </summary>
    private static IEnumerable<EffectDef> PopulateDefaultDynamicCaptions()
    {
        // Presets run 1 to 8. Adding a preset needs a new definition declared above this method,
        // and an entry in EffectDisplayNameFinder if it should get a localised name.
        return new List<EffectDef>
        {
            BlockCaptionDef1,
            BlockCaptionDef2,
            BlockCaptionDef3,
            BlockCaptionDef4,
            BlockCaptionDef5,
            BlockCaptionDef6,
            BlockCaptionDef7,
            BlockCaptionDef8
        };
    }
    #endregion
}
