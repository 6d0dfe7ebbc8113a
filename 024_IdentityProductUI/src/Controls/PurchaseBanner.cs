using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Identity.Product.UI.ViewModel;
using ObsaDex.Identity;
using ObsaDex.Identity.IdentityManager;
using ObsaDex.Identity.Purchase;
using ObsaDex.Subscription;

namespace Identity.Product.UI.Controls
{
	public partial class PurchaseBanner : UserControl
	{
		/// <summary>
		/// InitializeComponent loads the XAML and assigns the three named buttons, which are null
		/// until then.
		/// </summary>
		public PurchaseBanner()
		{
			InitializeComponent();
		}
	}
}
