/*
 * Code-behind for the welcome view; it only loads the XAML-defined content through
 * InitializeComponent.
 */
using Identity.Product.UI.Windows;
using System.Windows;
using System.Windows.Controls;
using UI.ViewModel;
using static UI.ViewModel.LicensingUIViewStates;

namespace Identity.Product.UI.Controls.Views
{
	/// <summary>
	/// Interaction logic for WelcomeViewControl.xaml
	/// </summary>
	public partial class WelcomeViewControl : UserControl
	{
		public WelcomeViewControl()
		{
            InitializeComponent();
        }
	}
}
