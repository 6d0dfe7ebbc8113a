/*
 * User control whose code-behind only loads its XAML-defined content through InitializeComponent
 * and adds no logic.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Identity.Product.UI.ViewModel;

namespace Identity.Product.UI.Controls
{
	public partial class PurchaseBanner : UserControl
	{
		public PurchaseBanner()
		{
			InitializeComponent();
		}
	}
}
