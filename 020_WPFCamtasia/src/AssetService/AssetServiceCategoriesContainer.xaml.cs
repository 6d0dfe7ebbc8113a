using System.Windows.Controls;

namespace WPFCamtasia.AssetService;

/// <summary>
/// Interaction logic for AssetServiceCategoriesContainer.xaml
/// </summary>
public partial class AssetServiceCategoriesContainer : UserControl
{
    /// <summary>
    /// Only loads the XAML; this container has no code-behind logic.
    /// </summary>
    public AssetServiceCategoriesContainer()
    {
        InitializeComponent();
    }
}
