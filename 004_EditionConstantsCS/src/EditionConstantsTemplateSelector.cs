/*
 * Returns the template for the fixed EditionConstants.EditionId and ignores the item. The item and
 * container reach the base selector only for an unlisted edition, and an unset template property
 * yields null.
 */
using System.Windows;
using System.Windows.Controls;

namespace EditionConstantsCS;

public class EditionConstantsTemplateSelector : DataTemplateSelector
{
	public DataTemplate RetailTemplate
	{
		get;
		set;
	}

	public DataTemplate PassiveLicensingTemplate
	{
		get;
		set;
	}

	public DataTemplate BetaTemplate
	{
		get;
		set;
	}

	public override DataTemplate? SelectTemplate(object item, DependencyObject container)
	{
		return EditionConstants.EditionId switch
		{
			EditionType.Retail => RetailTemplate,
			EditionType.Passive => PassiveLicensingTemplate,
			EditionType.Beta => BetaTemplate,
			_ => base.SelectTemplate( item, container )
		};
	}
}
