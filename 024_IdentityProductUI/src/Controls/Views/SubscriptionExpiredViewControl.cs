/*
 * Code-behind whose constructor only builds the view from its markup.
 */
using System.Windows.Controls;


namespace Identity.Product.UI.Controls.Views;

public partial class SubscriptionExpiredViewControl : UserControl
{	
  public SubscriptionExpiredViewControl() => InitializeComponent();
}
