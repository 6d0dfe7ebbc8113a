/*
 * Describes a quick property shown in an editor: its name, type, linked objects, and
 * string-to-string theme mappings. It also carries settable flags for linking to the property
 * above and for highlighting the upper or lower drop zone.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using InteropDependencies.QuickProperties;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.QuickProperties
{
	public interface IQuickPropertyEditorQuickProperty
	{
		string Name { get; }
		ObservableCollection<QuickPropertyLinkedObject> LinkedObjects { get; }

		QuickPropertyType Type { get; }
		bool CanBeLinkedToQuickPropertyAbove { get; set; }

		IReadOnlyDictionary<string, string> GetThemeMappings();

		bool ShouldHighlightUpperDropZone { get; set; }

		bool ShouldHighlightLowerDropZone { get; set; }
	}


	/// <summary>
	/// Kinds of quick property, exposed through Type.
	/// </summary>
	public enum QuickPropertyType
	{
		TextProperty,
		CalloutProperty,
		VisualMediaProperty,
		AudioMediaProperty,
		ArrowProperty
	}
}
