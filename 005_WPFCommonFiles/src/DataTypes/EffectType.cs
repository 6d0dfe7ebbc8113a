/*
 * Effect kinds with implicit values in declaration order, starting with CursorHighlight as 0.
 */
namespace WPFCommonFiles.DataTypes
{
	/// <summary>
	/// This enum defines the different TML effect types.
	/// </summary>
	public enum EffectType
	{
		CursorHighlight,
		CursorSpotlight,
		CursorMagnify,
		CursorSmoothing,
		LeftClickRings,
		LeftClickWarp,
		LeftClickRipple,
		LeftClickTarget,
		LeftClickScope,
		LeftClickSound,
		RightClickRings,
		RightClickWarp,
		RightClickRipple,
		RightClickTarget,
		RightClickScope,
		RightClickSound,
		NoiseRemoval,
		AudioCompression,
		ClickingReduction,
		ClippingReduction,
		DynamicProcessor,
		Pitch,
		AudioFadeIn,
		AudioFadeOut,

		/// <summary>
		/// Values continue without a gap after AudioFadeOut (23), so DropShadow is 24; inserting a
		/// member anywhere shifts every later value.
		/// </summary>
		DropShadow,
		Border,
		Colorize,
		ChromaKey,
		ColorAdjustment,
		LegacyDeviceFrame,
		DeviceFrame,
		FreezeRegion,
		Glow,
		Keystroke,
		Mask,
		Reflection,
		Sepia,
		Spotlight,
		WindowSpotlight,
		Outline,
		ColorTint,
		Mosaic,
		GLSL,
		DoubleTap,
		Pan,
		Pinch,
		Swipe,
		Tap,
		TapAndHold,
		HotSpot,
		ClipSpeed,
		BehaviorPulsating,
		BehaviorJumpAndFall,
		BehaviorSliding,
		BehaviorShifting,
		BehaviorDrifting,
		BehaviorPopup,
		BehaviorReveal,
		BehaviorScale,
		BehaviorFade,
		BehaviorExplode,
		BehaviorFlyin,
		BehaviorCustom,

		/// <summary>
		/// Unknown is declared last, so it holds the highest value; any member added before it
		/// renumbers it.
		/// </summary>
		Unknown
	}
}
