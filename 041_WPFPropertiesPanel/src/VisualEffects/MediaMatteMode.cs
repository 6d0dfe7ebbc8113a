/*
 * Wraps one MatteModes value for display in a list, exposing it as an int for the panel and as a
 * localized name taken from resources.
 */
using InteropDependencies.Timeline;
using WPFCommonFiles.DataTypes;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.VisualEffects
{
  public class MediaMatteMode
  {
    private readonly MatteModes _matteMode;

    public MediaMatteMode(MatteModes matteMode)
    {
      _matteMode = matteMode;
    }

    public int MatteMode => (int)_matteMode;

    public string DisplayName => ToDisplayName();

    private string ToDisplayName()
    {
      // Any mode not listed here gets an empty display name.
      return _matteMode switch
      {
        MatteModes.Alpha => Resources.IDS_Matte_Alpha,
        MatteModes.AlphaInvert => Resources.IDS_Matte_Alpha_Invert,
        MatteModes.Luminosity => Resources.IDS_Matte_Luminosity,
        MatteModes.LuminosityInvert => Resources.IDS_Matte_Luminosity_Invert,
        MatteModes.NoMatte => Resources.IDS_Matte_None,
        _ => string.Empty,
      };
    }
  }
}
