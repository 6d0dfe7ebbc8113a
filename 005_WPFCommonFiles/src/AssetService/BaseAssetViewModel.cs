/*
 * Base view model that adds a bindable selection flag to asset view models.
 */
using Prism.Mvvm;

namespace WPFCommonFiles.AssetService;

public class BaseAssetViewModel : BindableBase
{
    private bool _isSelected;
    public bool IsSelected
    {
        get => _isSelected;
        // Prism's SetProperty only raises PropertyChanged when the new value differs from the
        // stored one.
        set => SetProperty(ref _isSelected, value);
    }
}
