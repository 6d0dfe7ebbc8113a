/*
 * View model for a callout quick property. It holds fill and outline colors, flags saying whether
 * each one is present, and a theme resource for each. GetThemeMappings asks both theme resources
 * for their mapping and merges them into one dictionary.
 */
using InteropDependencies.QuickProperties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;
using WPFCommonFiles.Theming;

namespace WPFCommonFiles.QuickProperties
{
	public class QuickPropertyEditorCalloutViewModel : QuickPropertyEditorBaseViewModel
	{
		public QuickPropertyEditorCalloutViewModel(string name, ObservableCollection<QuickPropertyLinkedObject> linkedObjects, QuickPropertyType type, Color fillColor, Color outlineColor, bool hasFill, bool hasOutline, QuickPropertyEditorThemeResourcesViewModel fillResources, QuickPropertyEditorThemeResourcesViewModel outlineResources)
			: base(name, linkedObjects, type)
		{
			FillColor = fillColor;
			HasFill = hasFill;
			OutlineColor = outlineColor;
			HasOutline = hasOutline;
			// Both theme resources are required even when HasFill or HasOutline is false, because
			// GetThemeMappings reads both without checking the flags.
			FillThemeMappingResources = fillResources ?? throw new ArgumentNullException(nameof(fillResources));
			OutlineThemeMappingResources = outlineResources ?? throw new ArgumentNullException(nameof(outlineResources));
		}

		public Color FillColor { get; }
		public Color OutlineColor { get; }
		public bool HasFill { get; }
		public bool HasOutline { get; }
		public QuickPropertyEditorThemeResourcesViewModel FillThemeMappingResources { get; }
		public QuickPropertyEditorThemeResourcesViewModel OutlineThemeMappingResources { get; }

		public override IReadOnlyDictionary<string, string> GetThemeMappings()
		{
			var fillThemeMapping = FillThemeMappingResources.GetThemeMapping();
			var outlineThemeMapping = OutlineThemeMappingResources.GetThemeMapping();

			// The collection initializer calls Add, so if the fill and outline mappings share a
			// key, this throws ArgumentException instead of overwriting the first entry.
			return new Dictionary<string, string>
			{
				{ fillThemeMapping.Key, fillThemeMapping.Value },
				{ outlineThemeMapping.Key, outlineThemeMapping.Value }
			};
		}
	}
}
