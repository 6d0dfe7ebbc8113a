namespace WPFCamtasia.ShareUI;

/// <summary>
/// Interaction logic for ShareDestination.xaml
/// </summary>
public partial class ShareDestination
{
    public ShareDestination()
    {
        // Loads ShareDestination.xaml, which declares this class as a UserControl.
        InitializeComponent();
    }
}
