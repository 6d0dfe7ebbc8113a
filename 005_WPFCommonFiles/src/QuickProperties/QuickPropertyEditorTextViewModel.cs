/*
 * View model for a text quick property. It keeps the text, its foreground color, and theme
 * resources for font color and font family. GetThemeMappings combines the two resource mappings
 * into one dictionary. The text must not be null but may be empty.
 */
using InteropDependencies.QuickProperties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;
using WPFCommonFiles.Theming;

namespace WPFCommonFiles.QuickProperties
{
	public class QuickPropertyEditorTextViewModel : QuickPropertyEditorBaseViewModel
	{
		public QuickPropertyEditorTextViewModel(string name, ObservableCollection<QuickPropertyLinkedObject> linkedObjects, QuickPropertyType type, string text, Color foregroundColor, QuickPropertyEditorThemeResourcesViewModel themeFontColorResources, QuickPropertyEditorThemeResourcesViewModel themeFontFamilyResources)
			: base(name, linkedObjects, type)
		{
			Text = text ?? throw new ArgumentNullException(nameof(text));
			ForegroundColor = foregroundColor;
			ThemeFontColorResources = themeFontColorResources ?? throw new ArgumentNullException(nameof(themeFontColorResources));
			ThemeFontFamilyResources = themeFontFamilyResources ?? throw new ArgumentNullException(nameof(themeFontFamilyResources));
		}

		public string Text { get; }
		public Color ForegroundColor { get; }
		public QuickPropertyEditorThemeResourcesViewModel ThemeFontColorResources { get; }
		public QuickPropertyEditorThemeResourcesViewModel ThemeFontFamilyResources { get; }

		public override IReadOnlyDictionary<string, string> GetThemeMappings()
		{
			var fontColorThemeMapping = ThemeFontColorResources.GetThemeMapping();
			var fontFamilyThemeMapping = ThemeFontFamilyResources.GetThemeMapping();

			// Add is called for each entry, so identical keys from the font color and font family
			// resources would throw ArgumentException.
			return new Dictionary<string, string>
			{
				{ fontColorThemeMapping.Key, fontColorThemeMapping.Value },
				{ fontFamilyThemeMapping.Key, fontFamilyThemeMapping.Value }
			};
		}
	}
}
