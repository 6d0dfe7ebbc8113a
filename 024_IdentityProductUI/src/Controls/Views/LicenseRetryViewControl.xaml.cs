/*
 * Code-behind whose only job is loading the view's markup content.
 */
using System.Windows.Controls;


namespace Identity.Product.UI.Controls.Views;

public partial class LicenseRetryViewControl : UserControl
{
  public LicenseRetryViewControl() => InitializeComponent ();   
}
