using System.Windows.Controls;

namespace Theming.OnboardingSplashPage
{
	/// <summary>
	/// Interaction logic for OnboardingSplashPage.xaml
	/// </summary>
	public partial class OnboardingSplashPage : Grid
	{
		/// <summary>
		/// Holds no logic; the page content comes from the XAML.
		/// </summary>
		public OnboardingSplashPage()
		{
			InitializeComponent();
		}
	}
}
