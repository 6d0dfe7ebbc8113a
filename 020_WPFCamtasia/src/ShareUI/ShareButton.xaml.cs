namespace WPFCamtasia.ShareUI;

/// <summary>
/// Interaction logic for ShareButton.xaml
/// </summary>
public partial class ShareButton
{
    /// <summary>
    /// Loads ShareButton.xaml, which declares this class as a ToggleButton.
    /// </summary>
    public ShareButton()
    {
        InitializeComponent();
    }
}
