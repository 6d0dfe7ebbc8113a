/*
 * Extends IButtonModule with a glyph name and a glyph ControlTemplate.
 */
using System.Windows.Controls;
using ObsaDex.ExtensibilityFramework;

namespace WPFCommonFiles.Extensibility
{
	public interface IGlyphButtonModule : IButtonModule
	{
		string GlyphName { get; }
		ControlTemplate GlyphControlTemplate { get; }
	}
}
