/*
 * View model for an arrow quick property. It adds a stroke color and an outline theme resource to
 * the name, linked objects and type held by the base class. Its GetThemeMappings override reports
 * the single key/value pair that the outline theme resource produces.
 */
using InteropDependencies.QuickProperties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;
using WPFCommonFiles.Theming;

namespace WPFCommonFiles.QuickProperties
{
	public class QuickPropertyEditorArrowViewModel : QuickPropertyEditorBaseViewModel
	{
		public QuickPropertyEditorArrowViewModel(string name, ObservableCollection<QuickPropertyLinkedObject> linkedObjects, QuickPropertyType type, Color strokeColor, QuickPropertyEditorThemeResourcesViewModel outlineResources)
			: base(name, linkedObjects, type)
		{
			StrokeColor = strokeColor;
			// The stroke color is a struct and needs no check, but the outline resource is
			// required because GetThemeMappings dereferences it.
			OutlineThemeMappingResources = outlineResources ?? throw new ArgumentNullException(nameof(outlineResources));
		}

		public Color StrokeColor { get; }
		public QuickPropertyEditorThemeResourcesViewModel OutlineThemeMappingResources { get; }

		public override IReadOnlyDictionary<string, string> GetThemeMappings()
		{
			// A new dictionary is built on each call, so callers never share or change one
			// another's mapping.
			var outlineThemeMapping = OutlineThemeMappingResources.GetThemeMapping();

			return new Dictionary<string, string>
			{
				{ outlineThemeMapping.Key, outlineThemeMapping.Value }
			};
		}
	}
}
