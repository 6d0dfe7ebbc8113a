/*
 * Code-behind for the waiting-for-license view; it only loads the XAML-defined content through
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
	/// Interaction logic for WaitingForLicenseViewControl.xaml
	/// </summary>
	public partial class WaitingForLicenseViewControl : UserControl
	{
		public WaitingForLicenseViewControl()
		{
            InitializeComponent();
        }
	}
}
