using System.Windows.Controls;

namespace WPFCamtasia.AssetService;

/// <summary>
/// Interaction logic for AssetServiceCannotReachService.xaml
/// </summary>
public partial class AssetServiceCannotReachService : UserControl
{
    /// <summary>
    /// Only loads the XAML; this view has no code-behind logic.
    /// </summary>
    public AssetServiceCannotReachService()
    {
        InitializeComponent();
    }
}
