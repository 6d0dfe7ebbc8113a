/*
 * Bindable item for one background-removal model: its display name, its file path as Source, the
 * command that selects it, and flags for being a built-in model and being removable. Every
 * property keeps a backing field and is set through SetProperty, and no other logic lives here.
 */
using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.BackgroundRemoval;

public class OnnxModelViewModel : ViewModelBase
{
    private string _name;

    public string Name
    {
        get => _name;
        set => SetProperty(ref _name, value);
    }

    private string _source;

    public string Source
    {
        get => _source;
        set => SetProperty(ref _source, value);
    }

    private ICommand _setOnnxModelCommand;

    public ICommand SetOnnxModelCommand
    {
        get => _setOnnxModelCommand;
        set => SetProperty(ref _setOnnxModelCommand, value);
    }

    private bool _isDefaultOnnxModel;

    public bool IsDefaultOnnxModel
    {
        get => _isDefaultOnnxModel;
        set => SetProperty(ref _isDefaultOnnxModel, value);
    }

    private bool _isRemovable;
    public bool IsRemovable
    {
        get => _isRemovable; 
        set => SetProperty(ref _isRemovable, value); 
    }
}
