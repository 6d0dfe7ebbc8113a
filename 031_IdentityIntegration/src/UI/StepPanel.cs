/*
 * Content control carrying an integer step number for templates to bind to.
 */
using System.Windows;
using System.Windows.Controls;

namespace IdentityIntegration.UI
{
	public class StepPanel : ContentControl
	{
		/// <summary>
		/// Defaults to 0 until a value is set.
		/// </summary>
		public static readonly DependencyProperty StepValueProperty =
			DependencyProperty.Register(nameof(StepValue), typeof(int), typeof(StepPanel), new PropertyMetadata(0));

		public int StepValue
		{
			get => (int)GetValue(StepValueProperty);
			set => SetValue(StepValueProperty, value);
		}

		static StepPanel()
		{
			// Makes the control look up a default style keyed by its own type, not
			// ContentControl's.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(StepPanel), new FrameworkPropertyMetadata(typeof(StepPanel)));
		}
	}
}
