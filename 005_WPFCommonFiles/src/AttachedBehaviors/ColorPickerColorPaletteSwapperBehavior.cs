/*
 * When extending modules are supplied, the first module's palette replaces the ColorPicker's
 * ColorPalette. With no modules, the picker keeps its current palette.
 */
using System.Linq;
using WPFCommonFiles.Extensibility;
using WPFCommonControls;
using ObsaDex.ExtensibilityFramework.Camtasia;

namespace WPFCommonFiles.AttachedBehaviors
{
	public class ColorPickerColorPaletteSwapperBehavior : BaseExtenderBehavior<ColorPicker, IColorPaletteModule>
	{
		protected override void OnExtending(System.Collections.Generic.IEnumerable<IColorPaletteModule> modules)
		{
			if (modules.Any())
			{
				AssociatedObject.ColorPalette = modules.First().GetPalette();
			}
		}
	}
}
