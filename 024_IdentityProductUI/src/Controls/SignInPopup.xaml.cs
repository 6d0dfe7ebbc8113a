/*
 * Code-behind for a sign-in popup that builds its markup-defined content and exposes a bindable
 * CanSignIn flag.
 */
using System.Windows;

namespace Identity.Product.UI.Controls;

public sealed partial class SignInPopup
{
  /// <summary>
  /// Defaults to true when nothing sets it.
  /// </summary>
  public static readonly DependencyProperty CanSignInProperty =
    DependencyProperty.Register(nameof(CanSignIn), typeof(bool), typeof(SignInPopup),
      new PropertyMetadata(true));


  public bool CanSignIn
  {
    get => (bool)GetValue(CanSignInProperty);
    set => SetValue(CanSignInProperty, value);
  }


  public SignInPopup() => InitializeComponent();
}
