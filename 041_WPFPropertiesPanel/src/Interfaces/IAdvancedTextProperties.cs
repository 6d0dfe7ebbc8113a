/*
 * Sets out what a text properties view model exposes to its bindings: the available and current
 * font family, the style list and current style, the size, the selection color and its swatch
 * flag, underline and strikethrough, horizontal and vertical alignment, and auto-rotate.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Media;
using WPFCommonControls.ViewModels;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.UI;
using WPFPropertiesPanel.ViewModel;
using WPFCommonFiles.ProjectEditRate;
using FontHorizontalAlignment = InteropDependencies.Text.FontHorizontalAlignment;
using FontVerticalAlignment = InteropDependencies.Text.FontVerticalAlignment;
using HeaderSeparatorItemBase = WPFCommonControls.ViewModels.HeaderSeparatorItemBase;

namespace WPFPropertiesPanel.Interfaces
{
	public interface IAdvancedTextProperties
	{
		IEnumerable<HeaderSeparatorItemBase> AvailableFontFamilies { get; }
		HeaderSeparatorItemBase FontFamily { get; set; }
		Color TextSelectionColor { get; set; }
		bool ShowTextSelectionColorSwatch { get; set; }
		/// <summary>
		/// This member has only a getter, so a binding can read it but can't write it back.
		/// </summary>
		bool ShowFontNameToolTip { get; }
		IEnumerable<FontStyleComboxItem> AvailableFontStyles { get; set; }
		FontStyleComboxItem CurrentStyle { get; set; }
		int FontSize { get; set; }
		bool TextSelectionUnderline { get; set; }
		bool TextSelectionStrikethrough { get; set; }
		FontHorizontalAlignment TextSelectionHAlign { get; set; }
		FontVerticalAlignment TextSelectionVAlign { get; set; }
		/// <summary>
		/// AutoRotateText is a nullable bool, so null is a possible third value alongside true and
		/// false.
		/// </summary>
		bool? AutoRotateText { get; set; }
		bool HasAutoRotateText { get; set; }
	}
}
