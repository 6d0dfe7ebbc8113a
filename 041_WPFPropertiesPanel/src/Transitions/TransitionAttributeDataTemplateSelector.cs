/*
 * Chooses how a transition attribute is edited. A Direction UI type gets the directional template.
 * Otherwise the runtime type of the default value decides: bool or Color each has its own
 * template, and anything else gets the general one.
 */
using InteropDependencies.Effects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WPFPropertiesPanel.ViewModel.Transitions;

namespace WPFPropertiesPanel.Transitions
{
	public class TransitionAttributeDataTemplateSelector : DataTemplateSelector
	{
		public DataTemplate DirectionalTemplate { get; set; }
		public DataTemplate BooleanTemplate { get; set; }
		public DataTemplate ColorTemplate { get; set; }
		public DataTemplate GeneralTemplate { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			if (!(item is TransitionAttributeViewModel transitionAttributeViewModel))
			{
				return base.SelectTemplate(item, container);
			}

			// Checked first, so a Direction attribute gets the directional template whatever its
			// default value's type. A null default value fails both type checks and lands on
			// GeneralTemplate.
			if (transitionAttributeViewModel.UserInterfaceType == ParameterUserInterfaceType.Direction)
			{
				return DirectionalTemplate;
			}

			if (transitionAttributeViewModel.DefaultValue?.GetType() == typeof(bool))
			{
				return BooleanTemplate;
			}

			if (transitionAttributeViewModel.DefaultValue?.GetType() == typeof(Color))
			{
				return ColorTemplate;
			}

			return GeneralTemplate;
		}
	}
}
