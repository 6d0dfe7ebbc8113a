using Identity.Product.UI.Impl;
using Identity.Product.UI.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace Identity.Product.UI.Controls;

public sealed partial class SignInControl : UserControl
{
  /// <summary>
  /// Defaults to true, so sign-in stays offered unless a binding or setter turns it off.
  /// </summary>
  public static readonly DependencyProperty CanSignInProperty =
    DependencyProperty.Register(nameof(CanSignIn), typeof(bool), typeof(SignInControl),
      new PropertyMetadata(true));


  /// <summary>
  /// Holds the most recently constructed instance and is cleared on unload; null whenever that
  /// control is not loaded.
  /// </summary>
  public static SignInControl? GlobalSignInControl { get; set; }


  public bool CanSignIn
  {
    get => (bool)GetValue(CanSignInProperty);
    set => SetValue(CanSignInProperty, value);
  }


  public SignInControl ()
  {
    InitializeComponent();
    // A later-built control replaces an earlier one here, so only one instance is reachable at a
    // time.
    GlobalSignInControl = this;
    this.Unloaded += SignInControl_Unloaded;
  }


  private void SignInControl_Unloaded (object? sender, RoutedEventArgs e)
  {
    // Unhooks itself so the handler runs once per construction.
    this.Unloaded -= SignInControl_Unloaded;
    // Clears the reference only if no other instance has since replaced it.
    if (ReferenceEquals (GlobalSignInControl, this))
      GlobalSignInControl = null;
  } 


  /// <summary>
  /// Called as the start of the update process
  /// </summary>
  public void BeginUpdate ()
  {
    ViewModel.Loading = true;
  }


  /// <summary>
  /// Called to update the UI to show the current state
  /// </summary>
  public void Update (bool signedIn, string displayName, string email, string? pictureUrl, SimpleLicenseInfo licenseInfo)
  {
    ViewModel.Update (signedIn, displayName, email, pictureUrl, licenseInfo);

    if (signedIn)
    {
      // Queued rather than called inline so the image load runs after the view model update on the
      // UI thread.
      Dispatcher.BeginInvoke (ViewModel.LoadProfileImage);
    }
  }


  private ProfileViewModel ViewModel
  {
    get
    {
      // Update may be called from a background thread, and DataContext is only readable on the
      // dispatcher thread.
      if (!Dispatcher.CheckAccess ())
      {
        // Blocks the caller until the UI thread returns the DataContext; throws if it is not a
        // ProfileViewModel.
        return (ProfileViewModel) Dispatcher.Invoke (() => DataContext!);
      }
      return (ProfileViewModel) (DataContext!);
    }
  }
}
