/*
 * Code-behind that only builds the footer's markup-defined content on construction.
 */
using System.Windows.Controls;

namespace Identity.Product.UI.Controls;

public partial class PostTrialFooterControl
{
  public PostTrialFooterControl ()
  {
    InitializeComponent ();
  }
}
