/*
 * Code-behind for a separator control that exposes one bindable flag, PropertiesShowing, for its
 * XAML to use.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
	/// <summary>
	/// Interaction logic for UnsupportedEffectsMessageLineSeparator.xaml
	/// </summary>
	public partial class UnsupportedEffectsMessageLineSeparator : UserControl
	{
		/// <summary>
		/// Defaults to false until it is set or bound.
		/// </summary>
		public static readonly DependencyProperty PropertiesShowingProperty =
			DependencyProperty.Register(nameof(PropertiesShowing), typeof(bool), typeof(UnsupportedEffectsMessageLineSeparator), new PropertyMetadata(false));

		public UnsupportedEffectsMessageLineSeparator()
		{
			InitializeComponent();
		}

		public bool PropertiesShowing
		{
			get => (bool)GetValue(PropertiesShowingProperty);
			set => SetValue(PropertiesShowingProperty, value);
		}
	}
}
