/*
 * Maps effect names and category names to file names of premade preview videos, thumbnails and the
 * base projects used for generated previews. The premade video and thumbnail methods are fixed
 * lookup tables that return an empty string for names they do not list.
 * GetGeneratedPreviewBaseProjectPath picks a base project through GetGeneratedPreviewBaseProject
 * and joins it to a folder from the injected program info gate. Every name for which the cursor or
 * visual-effect resolvers return empty has an entry in the premade video table. The audio category
 * returns empty outright. Caption projects are chosen from the current UI language.
 */
using InteropDependencies.ApplicationInfo;
using NeverTranslateNS;
using System;
using System.Globalization;
using System.IO;
using WPFCommonFiles.Helpers;

namespace WPFCommonFiles.Tools
{
  public class PreviewProjectPathProvider : IPreviewProjectPathProvider
  {
    /// <summary>
    /// These are relative project file names. Some include a subfolder separated by a backslash,
    /// which Path.Combine keeps when it joins them to a base folder.
    /// </summary>
    public const string DefaultEffectPreviewProject = "GenericEffectPreview.tscproj";
    public const string DefaultCursorEffectPreviewProject = "CursorEffectsPreview\\CursorEffectsPreview.tscproj";
    public const string DefaultLeftClickEffectPreviewProject = "LeftClickEffectPreview.tscproj";
    public const string DefaultRightClickEffectPreviewProject = "RightClickEffectPreview.tscproj";

    /// <summary>
    /// Supplies the base folders that relative project names are joined to.
    /// </summary>
    private readonly IProgramInfoGate _programInfoGate;

    public PreviewProjectPathProvider(IProgramInfoGate programInfoGate)
    {
      // Rejects null at construction so later folder lookups cannot fail on a missing gate.
      _programInfoGate = programInfoGate ?? throw new ArgumentNullException("programInfoGate");
    }

    /// <summary>
    /// Evaluated on each access, so a change to CurrentUICulture between calls changes the result.
    /// For example, "de-DE" gives "de" and the German project, while "en-GB" gives "en" and falls
    /// back to the English project.
    /// </summary>
    private string DefaultDynamicCaptionPreviewProject => GetLocalizedDynamicCaptionBasePreviewProjectPath(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLowerInvariant());

    /// <summary>
    /// A switch on a string matches exactly and case-sensitively, and some names contain spaces,
    /// such as "Hot Spot". Left and right click sound share one video, as do the two click scaling
    /// effects. A null or unknown name reaches default and returns an empty string.
    /// </summary>
    public string PremadeEffectPreviewVideoFromName(string effectName)
    {
      switch (effectName)
      {
        case "CursorSmoothing":
          return NeverTranslateClass.NeverTranslate("Cursor_CursorSmoothing.mp4");
        case "CursorMotionBlur":
          return NeverTranslateClass.NeverTranslate("Cursor_CursorMotionBlur.mp4");
        case "CursorPhysics":
          return NeverTranslateClass.NeverTranslate("Cursor_KineticCursor.mp4");
        case "LeftClickSound":
          return NeverTranslateClass.NeverTranslate("Cursor_ClickSound.mp4");
        case "RightClickSound":
          return NeverTranslateClass.NeverTranslate("Cursor_ClickSound.mp4");
        case "LeftClickScaling":
          return NeverTranslateClass.NeverTranslate("Cursor_ClickScaling.mp4");
        case "RightClickScaling":
          return NeverTranslateClass.NeverTranslate("Cursor_ClickScaling.mp4");
        case "ChromaKey":
          return NeverTranslateClass.NeverTranslate("Effect_ChromaKey.mp4");
        case "Hot Spot":
          return NeverTranslateClass.NeverTranslate("Effect_InteractiveHotspot.mp4");
        case "Clip Speed":
          return NeverTranslateClass.NeverTranslate("Effect_ClipSpeed.mp4");
        case "CursorPath":
          return NeverTranslateClass.NeverTranslate("Effect_CursorPath.mp4");
        case "FreezeRegion":
          return NeverTranslateClass.NeverTranslate("Effect_FreezeRegion.mp4");
        case "BackgroundRemoval":
          return NeverTranslateClass.NeverTranslate("Effect_BackgroundRemoval.mp4");
        case "MediaPath":
          return NeverTranslateClass.NeverTranslate("Effect_MediaPath.mp4");
        case "Tiling":
          return NeverTranslateClass.NeverTranslate("Effect_Tiling.mp4");
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// Unlike the video table, this table also covers audio effects. An audio effect such as
    /// "AudioFadeIn" therefore gets a thumbnail but an empty video name.
    /// </summary>
    public string PremadeEffectPreviewThumbFromName(string effectName)
    {
      switch (effectName)
      {
        case "CursorSmoothing":
          return NeverTranslateClass.NeverTranslate("Cursor_CursorSmoothing_Thumbnail.png");
        case "CursorMotionBlur":
          return NeverTranslateClass.NeverTranslate("Cursor_CursorMotionBlur_Thumbnail.png");
        case "CursorPhysics":
          return NeverTranslateClass.NeverTranslate("Cursor_KineticCursor_Thumbnail.png");
        case "LeftClickSound":
          return NeverTranslateClass.NeverTranslate("Cursor_ClickSound_Thumbnail.png");
        case "LeftClickScaling":
          return NeverTranslateClass.NeverTranslate("Cursor_ClickScaling_Thumbnail.png");
        case "RightClickScaling":
          return NeverTranslateClass.NeverTranslate("Cursor_ClickScaling_Thumbnail.png");
        case "RightClickSound":
          return NeverTranslateClass.NeverTranslate("Cursor_ClickSound_Thumbnail.png");
        case "VSTEffect-DFN3NoiseRemoval":
          return NeverTranslateClass.NeverTranslate("Audio_AINoiseRemoval_Thumbnail.png");
        case "NoiseReduction":
          return NeverTranslateClass.NeverTranslate("Audio_NoiseRemoval_Thumbnail.png");
        case "WinCompression":
          return NeverTranslateClass.NeverTranslate("Audio_Compression_Thumbnail.png");
        case "Emphasize":
          return NeverTranslateClass.NeverTranslate("Audio_Emphasize_Thumbnail.png");
        case "AudioFadeIn":
          return NeverTranslateClass.NeverTranslate("Audio_FadeIn_Thumbnail.png");
        case "AudioFadeOut":
          return NeverTranslateClass.NeverTranslate("Audio_FadeOut_Thumbnail.png");
        case "ChromaKey":
          return NeverTranslateClass.NeverTranslate("Effect_ChromaKey_Thumbnail.png");
        case "Hot Spot":
          return NeverTranslateClass.NeverTranslate("Effect_InteractiveHotspot_Thumbnail.png");
        case "Clip Speed":
          return NeverTranslateClass.NeverTranslate("Effect_ClipSpeed_Thumbnail.png");
        case "CursorPath":
          return NeverTranslateClass.NeverTranslate("Effect_CursorPath_Thumbnail.png");
        case "FreezeRegion":
          return NeverTranslateClass.NeverTranslate("Effect_FreezeRegion_Thumbnail.png");
        case "BackgroundRemoval":
          return NeverTranslateClass.NeverTranslate("Effect_BackgroundRemoval_Thumbnail.png");
        case "MediaPath":
          return NeverTranslateClass.NeverTranslate("Effect_MediaPath_Thumbnail.png");
        case "Tiling":
          return NeverTranslateClass.NeverTranslate("Effect_Tiling_Thumbnail.png");
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// When the base project name is empty (the audio category, or an effect that uses a premade
    /// video), Path.Combine returns the folder unchanged. The caller then gets a folder path rather
    /// than an empty string.
    /// </summary>
    public string GetGeneratedPreviewBaseProjectPath(string effectCategoryName, string effectName)
    {
      var generatedPreviewBaseProject = GetGeneratedPreviewBaseProject(effectCategoryName, effectName);
      // The literal "caption" must match the case label in GetGeneratedPreviewBaseProject.
      // Otherwise a caption project name would be joined to the presets folder instead of the
      // ToolPreviews subfolder.
      var path = effectCategoryName == "caption" ? Path.Combine(_programInfoGate.GetCamtasiaMediaResourceFolder(), NeverTranslateClass.NeverTranslate("ToolPreviews")) : _programInfoGate.GetMediaFolderForPresets();
      return Path.Combine(path, generatedPreviewBaseProject);
    }

    /// <summary>
    /// Cursor and click categories share one resolver, and behaviors always use one fixed project.
    /// A null or unrecognised category falls to default and gets the generic effect project.
    /// </summary>
    public string GetGeneratedPreviewBaseProject(string effectCategoryName, string effectName)
    {
      switch (effectCategoryName)
      {
        case "categoryCursorEffects":
          return GetGeneratedCursorEffectPreviewBaseProject(effectName);
        case "categoryClickEffects":
          return GetGeneratedCursorEffectPreviewBaseProject(effectName);
        case "categoryBehaviors":
          return NeverTranslateClass.NeverTranslate("GenericBehaviorPreview.tscproj");
        case "categoryVisualEffects":
          return GetGeneratedVisualEffectPreviewBaseProject(effectName);
        case "categoryAudioEffects":
          return string.Empty;
        case "caption":
          return DefaultDynamicCaptionPreviewProject;
        default:
          return DefaultEffectPreviewProject;
      }
    }

    /// <summary>
    /// The explicit name checks run before EffectHelper is consulted. Names such as
    /// LeftClickScaling therefore return empty whatever EffectHelper would say about them. Any name
    /// that passes every check is tested for left click first, then right click, and otherwise gets
    /// the default cursor project.
    /// </summary>
    private static string GetGeneratedCursorEffectPreviewBaseProject(string effectName)
    {
      // A null name skips every comparison and gets the default cursor project.
      if (effectName == null)
        return DefaultCursorEffectPreviewProject;
      {
        // These three names share one project.
        if (effectName == "CursorHilight" || effectName == "CursorMagnify" || effectName == "CursorSpotlight")
          return NeverTranslateClass.NeverTranslate("CursorEffectPreview.tscproj");
        if (effectName == "CursorMotionBlur")
          return string.Empty;
        if (effectName == "CursorPhysics")
          return string.Empty;
        if (effectName == "CursorSmoothing")
          return string.Empty;
        if (effectName == "LeftClickSound")
          return string.Empty;
        if (effectName == "RightClickSound")
          return string.Empty;
      }
      if (effectName == "LeftClickScaling")
        return string.Empty;
      if (effectName == "RightClickScaling")
        return string.Empty;
      return EffectHelper.IsLeftCursorClickEffect(effectName) ? DefaultLeftClickEffectPreviewProject : EffectHelper.IsRightCursorClickEffect(effectName) ? DefaultRightClickEffectPreviewProject : DefaultCursorEffectPreviewProject;
    }

    /// <summary>
    /// Unknown or null names get the same file name as DefaultEffectPreviewProject. Names that have
    /// a premade video return an empty string.
    /// </summary>
    private static string GetGeneratedVisualEffectPreviewBaseProject(string effectName)
    {
      switch (effectName)
      {
        case "Border":
          return NeverTranslateClass.NeverTranslate("BorderPreview.tscproj");
        case "DropShadow":
          return NeverTranslateClass.NeverTranslate("DropShadowPreview.tscproj");
        case "RoundCorners":
          return NeverTranslateClass.NeverTranslate("CornerRoundingPreview\\CornerRoundingEffectPreview.tscproj");
        case "MediaMatte":
          return NeverTranslateClass.NeverTranslate("MediaMattePreview\\MediaMattePreview.tscproj");
        case "MotionBlur":
          return NeverTranslateClass.NeverTranslate("MotionBlurPreview\\MotionBlurPreview.tscproj");
        case "BlendModeEffect":
          return NeverTranslateClass.NeverTranslate("BlendModePreview\\BlendModePreview.tscproj");
        case "ChromaKey":
          return string.Empty;
        case "Hot Spot":
          return string.Empty;
        case "Clip Speed":
          return string.Empty;
        case "CursorPath":
          return string.Empty;
        case "FreezeRegion":
          return string.Empty;
        case "BackgroundRemoval":
          return string.Empty;
        case "MediaPath":
          return string.Empty;
        case "Reflection":
          return NeverTranslateClass.NeverTranslate("ReflectionPreview.tscproj");
        case "Tiling":
          return string.Empty;
        default:
          return NeverTranslateClass.NeverTranslate("GenericEffectPreview.tscproj");
      }
    }

    /// <summary>
    /// Expects a lower-case two-letter code, which the caller produces with ToLowerInvariant. Any
    /// code not listed, including "en", keeps the en-US project assigned first.
    /// </summary>
    private string GetLocalizedDynamicCaptionBasePreviewProjectPath(string langCode)
    {
      var projectLanguageOrEnglish = NeverTranslateClass.NeverTranslate("DynamicCaptions\\DynamicCaptionPreviewBaseProject_en-US.tscproj");
      if (langCode == NeverTranslateClass.NeverTranslate("de"))
        projectLanguageOrEnglish = NeverTranslateClass.NeverTranslate("DynamicCaptions\\DynamicCaptionPreviewBaseProject_de-DE.tscproj");
      else if (langCode == NeverTranslateClass.NeverTranslate("es"))
        projectLanguageOrEnglish = NeverTranslateClass.NeverTranslate("DynamicCaptions\\DynamicCaptionPreviewBaseProject_es-ES.tscproj");
      else if (langCode == NeverTranslateClass.NeverTranslate("fr"))
        projectLanguageOrEnglish = NeverTranslateClass.NeverTranslate("DynamicCaptions\\DynamicCaptionPreviewBaseProject_fr-FR.tscproj");
      else if (langCode == NeverTranslateClass.NeverTranslate("ja"))
        projectLanguageOrEnglish = NeverTranslateClass.NeverTranslate("DynamicCaptions\\DynamicCaptionPreviewBaseProject_ja-JP.tscproj");
      else if (langCode == NeverTranslateClass.NeverTranslate("pt"))
        projectLanguageOrEnglish = NeverTranslateClass.NeverTranslate("DynamicCaptions\\DynamicCaptionPreviewBaseProject_pt-BR.tscproj");
      else if (langCode == NeverTranslateClass.NeverTranslate("zh"))
        projectLanguageOrEnglish = NeverTranslateClass.NeverTranslate("DynamicCaptions\\DynamicCaptionPreviewBaseProject_zh-CN.tscproj");
      return projectLanguageOrEnglish;
    }
  }
}
