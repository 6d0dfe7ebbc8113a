/*
 * Glyph button module that also exposes a TimelineButtonViewModel through its ViewModel property.
 */
using ObsaDex.ExtensibilityFramework;
namespace WPFCommonFiles.Extensibility
{
    public interface ITimelineButtonModule : IGlyphButtonModule
    {
		TimelineButtonViewModel ViewModel { get; }
	}
}
