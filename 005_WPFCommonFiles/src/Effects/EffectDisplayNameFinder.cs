/*
 * Turns an effect model name into the text shown to users. It looks in three places, in order: the
 * private table below, then `DynamicPropertyLabelLocalization.EffectNameDictionary`, then a
 * fallback chosen by the caller. The table is filled once, when the type is first used, so each
 * entry holds the resource string read at that moment rather than looking it up again on each
 * call. The one-argument overload uses the model name itself as the fallback, so an unknown name
 * comes back unchanged.
 */
using System.Collections.Generic;
using WPFCommonFiles.UI;
using Properties = WPFElementsRes.Properties;

namespace WPFCommonFiles.Effects;

public static class EffectDisplayNameFinder
{
    /// <summary>
    /// Passes the model name as its own fallback, so "SomeNewEffect", found in neither dictionary,
    /// comes back as "SomeNewEffect". A null name throws ArgumentNullException from `ContainsKey`,
    /// because no null check is made first.
    /// </summary>
    public static string FromModelName(string modelName)
    {
        return FromModelName(modelName, modelName);
    }

    /// <summary>
    /// Names in the local table win over the same key in `EffectNameDictionary`, because that
    /// second dictionary is only read on a miss here. The `fallback` is returned exactly as given,
    /// null included, so callers can use a null or empty result to spot an unknown name.
    /// </summary>
    public static string FromModelName(string modelName, string fallback)
    {

        // Matching is exact and case-sensitive, because the table uses the default string
        // comparer. For example, "Glow" is found here but "glow" falls through to the next lookup.
        if (!_effectDisplayNameDictionary.ContainsKey(modelName))
        {
            // The second source is only consulted when the local table has no entry for the name.
            if (!DynamicPropertyLabelLocalization.EffectNameDictionary.ContainsKey(modelName))
            {
                return fallback;
            }

            // This checks for the key and then indexes it, which is two lookups. The key is known
            // to exist here, so the indexer cannot throw.
            return DynamicPropertyLabelLocalization.EffectNameDictionary[modelName];
        }

        return _effectDisplayNameDictionary[modelName];
    }

    /// <summary>
    /// Keys must equal the model-name strings stored in `EffectCollections`, not the friendly
    /// names. For example, "Tonal" maps to the Color Tint string, "Sketch" to Outline, and
    /// "RoundCorners" to Corner Rounding. The table also holds names that no `EffectCollections`
    /// set includes, such as "Pitch", "Pixelate" and the gesture names. Adding a key that is
    /// already present makes the collection initializer throw while the type is being set up, so
    /// every later call to this class fails.
    /// </summary>
    private static Dictionary<string, string> _effectDisplayNameDictionary = new()
    {
        // Cursor effect model names
        {"CursorHilight", Properties.Resources.IDS_Effect_Cursor_Highlight},
        {"CursorSpotlight", Properties.Resources.IDS_Effect_Cursor_Spotlight},
        {"CursorMagnify", Properties.Resources.IDS_Effect_Cursor_Magnify},
        {"CursorSmoothing", Properties.Resources.IDS_Effect_Cursor_Smoothing},
        {"CursorColor", Properties.Resources.IDS_Effect_Cursor_Color},
        {"CursorShadow", Properties.Resources.IDS_Effect_Cursor_Shadow},
        {"CursorScale", Properties.Resources.IDS_Effect_Cursor_Scale},
        {"CursorGlow", Properties.Resources.IDS_Effect_Cursor_Glow},
        {"CursorMotionBlur", Properties.Resources.IDS_Effect_Cursor_MotionBlur},
        {"CursorPhysics", Properties.Resources.IDS_Effect_Cursor_Physics},

        // Cursor LeftClick effect model names
        {"LeftClickRings", Properties.Resources.IDS_Effect_Cursor_LeftClickRings},
        {"LeftClickWarp", Properties.Resources.IDS_Effect_Cursor_LeftClickWarp},
        {"LeftClickRipple", Properties.Resources.IDS_Effect_Cursor_LeftClickRipple},
        {"LeftClickTarget", Properties.Resources.IDS_Effect_Cursor_LeftClickTarget},
        {"LeftClickScope", Properties.Resources.IDS_Effect_Cursor_LeftClickScope},
        {"LeftClickSound", Properties.Resources.IDS_Effect_Cursor_LeftClickSound},
        {"LeftClickScaling", Properties.Resources.IDS_Effect_Cursor_LeftClickScaling},

        // Cursor RightClick effect model names
        {"RightClickRings", Properties.Resources.IDS_Effect_Cursor_RightClickRings},
        {"RightClickWarp", Properties.Resources.IDS_Effect_Cursor_RightClickWarp},
        {"RightClickRipple", Properties.Resources.IDS_Effect_Cursor_RightClickRipple},
        {"RightClickTarget", Properties.Resources.IDS_Effect_Cursor_RightClickTarget},
        {"RightClickScope", Properties.Resources.IDS_Effect_Cursor_RightClickScope},
        {"RightClickSound", Properties.Resources.IDS_Effect_Cursor_RightClickSound},
        {"RightClickScaling", Properties.Resources.IDS_Effect_Cursor_RightClickScaling},

        // Audio effect model names
        {"NoiseReduction",  Properties.Resources.IDS_Effect_Audio_NoiseRemoval},
        {"VSTEffect-DFN3NoiseRemoval",  Properties.Resources.IDS_Effect_AI_Noise_Removal},
        {"WinCompression",  Properties.Resources.IDS_Effect_Audio_Compression},
        {"Emphasize",  Properties.Resources.IDS_Effect_Audio_Emphasize},
        {"AudioFadeIn",  Properties.Resources.IDS_Effect_Audio_FadeIn},
        {"AudioFadeOut",  Properties.Resources.IDS_Effect_Audio_FadeOut},
        {"Declicker",  Properties.Resources.IDS_Effect_Audio_ClickingReduction},
        {"Declipper",  Properties.Resources.IDS_Effect_Audio_ClippingReduction},
        {"DynamicsProcessor",  Properties.Resources.IDS_Effect_Audio_DynamicProcessor},
        {"Pitch",  Properties.Resources.IDS_Effect_Audio_Pitch},

        // Other visual effect model names
        {"DropShadow", Properties.Resources.IDS_Effect_Visual_DropShadow },
        {"RoundCorners", Properties.Resources.IDS_Effect_Visual_CornerRounding },
        {"Border", Properties.Resources.IDS_Effect_Visual_Border },
        {"Colorize",  Properties.Resources.IDS_Effect_Visual_Colorize},
        {"ChromaKey", Properties.Resources.IDS_Effect_Visual_ChromaKey },
        {"ColorAdjustment", Properties.Resources.IDS_Effect_Visual_ColorAdjustment },
        {"FrameEffect", Properties.Resources.IDS_Effect_Visual_LegacyDeviceFrame },
        {"Sketch", Properties.Resources.IDS_Effect_Visual_Outline},
        {"CursorPath",  Properties.Resources.IDS_Effect_Visual_CursorPath},
        {"Tonal", Properties.Resources.IDS_Effect_Visual_ColorTint},
        {"Pixelate", Properties.Resources.IDS_Effect_Visual_Mosaic},
        {"DeviceFrameEffect", Properties.Resources.IDS_Effect_Visual_DeviceFrame },
        {"FreezeRegion", Properties.Resources.IDS_Effect_Visual_FreezeRegion },
        {"Glow", Properties.Resources.IDS_Effect_Visual_Glow },
        {"Keystroke", Properties.Resources.IDS_Effect_Visual_Keystroke },
        {"Mask", Properties.Resources.IDS_Effect_Visual_Mask },
        {"MediaMatte", Properties.Resources.IDS_Effect_Visual_MediaMatte },
        {"MotionBlur", Properties.Resources.IDS_Effect_Visual_MotionBlur },
        {"LutEffect",  Properties.Resources.IDS_Effect_Visual_Color_LUT},
        {"BlendModeEffect",  Properties.Resources.IDS_Effect_Visual_BlendMode},
        {"BlurRegion",  Properties.Resources.IDS_Effect_Visual_BlurRegion},
        {"BackgroundRemoval",  Properties.Resources.IDS_Effect_Visual_BackgroundRemoval},
        {"Reflection",  Properties.Resources.IDS_Effect_Visual_Reflection},
        {"Sepia",  Properties.Resources.IDS_Effect_Visual_Sepia},
        {"Spotlight",  Properties.Resources.IDS_Effect_Visual_Spotlight},
        {"Tiling",  Properties.Resources.IDS_Effect_Visual_Tiling},
        {"FrontMostWindowHighlight", Properties.Resources.IDS_Effect_Visual_WindowSpotlight},

        // Gesture effect model names
        {"doubleTapGestureEffect", Properties.Resources.IDS_Effect_Gesture_DoubleTap},
        {"panGestureEffect", Properties.Resources.IDS_Effect_Gesture_Pan},
        {"pinchGestureEffect", Properties.Resources.IDS_Effect_Gesture_Pinch},
        {"swipeGestureEffect", Properties.Resources.IDS_Effect_Gesture_Swipe},
        {"tapGestureEffect", Properties.Resources.IDS_Effect_Gesture_Tap},
        {"tapAndHoldGestureEffect", Properties.Resources.IDS_Effect_Gesture_TapAndHold},

        //Catator names

        {"Hot Spot", Properties.Resources.IDS_Effect_Visual_HotSpot},
        {"Clip Speed", Properties.Resources.IDS_Effect_Visual_ClipSpeed},
        {"MediaPath", Properties.Resources.IDS_Effect_Visual_MediaPath},

        //Behavior names

        {"pulsating", Properties.Resources.IDS_BehaviorName_Pulsating},
        {"jumpAndFall", Properties.Resources.IDS_BehaviorName_JumpAndFall},
        {"sliding", Properties.Resources.IDS_BehaviorName_Sliding},
        {"shifting", Properties.Resources.IDS_BehaviorName_Shifting},
        {"drifting", Properties.Resources.IDS_BehaviorName_Drifting},
        {"popUp", Properties.Resources.IDS_BehaviorName_PopUp},
        {"reveal", Properties.Resources.IDS_BehaviorName_Reveal},
        {"scale", Properties.Resources.IDS_BehaviorName_Scale},
        {"fade", Properties.Resources.IDS_BehaviorName_Fade},
        {"explode", Properties.Resources.IDS_BehaviorName_Explode},
        {"flyIn", Properties.Resources.IDS_BehaviorName_FlyIn},
        {"tremble", Properties.Resources.IDS_BehaviorName_Tremble},
        {"wiggle", Properties.Resources.IDS_BehaviorName_Wiggle},

        //Caption names

        {"blockPreset1", Properties.Resources.IDS_DynamicCaptionName_Block1},
        {"blockPreset2", Properties.Resources.IDS_DynamicCaptionName_Block2},
        {"blockPreset3", Properties.Resources.IDS_DynamicCaptionName_Block3},
        {"blockPreset4", Properties.Resources.IDS_DynamicCaptionName_Block4},
        {"blockPreset5", Properties.Resources.IDS_DynamicCaptionName_Block5},
        {"blockPreset6", Properties.Resources.IDS_DynamicCaptionName_Block6},
        {"blockPreset7", Properties.Resources.IDS_DynamicCaptionName_Block7},
        {"blockPreset8", Properties.Resources.IDS_DynamicCaptionName_Block8},
    };
}
