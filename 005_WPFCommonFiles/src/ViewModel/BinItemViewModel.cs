/*
 * Holds what the bin shows for one entry: thumbnail, name, path, duration, dimensions, size, frame
 * rate and online status. Each setter raises a property change through SetProperty. Changes to
 * selection and online status are also reported to the ISelectionState given at construction, so
 * the owning bin can refresh whatever depends on the selection. Renaming is switched off at this
 * level, and subclasses may override IsSelected and ShouldShowSize.
 */
using NeverTranslateNS;
using System.Windows.Media.Imaging;
using WPFCommonViewModel.ViewModel;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.ViewModel;

/// <summary>
/// An abstract class to serve as the base class for Media and Clips in the bin.
/// </summary>
public abstract class BinItemViewModel : RenamableViewModel, ISelectableViewModel
{
    /// <summary>
    /// The selection state must be set and non-null before IsSelected or IsOnline is changed,
    /// because both setters call it on every real change.
    /// </summary>
    protected BinItemViewModel(ISelectionState selectionState)
    {
        SelectionState = selectionState;
    }

    public ISelectionState SelectionState { get; private set; }

    private BitmapSource _thumbnail;
    public BitmapSource Thumbnail
    {
        get => _thumbnail;
        set => SetProperty(ref _thumbnail, value);
    }

    private string _itemName;
    public string ItemName
    {
        get => _itemName;
        set
        {
            // SetProperty returns true only when the value really changed, so
            // DisplayPropertiesString is re-announced only then.
            if (SetProperty(ref _itemName, value))
                OnPropertyChanged(nameof(DisplayPropertiesString));
        }
    }

    public string DisplayPropertiesString
    {
        get
        {
            // The text is built again on each read from the localized details label and the
            // current name. With a label of Details and a name of clip.mp4 it gives Details -
            // "clip.mp4", so it follows every rename.
            return string.Format(NeverTranslateClass.NeverTranslate("{0} - \"{1}\""),
                    WPFElementsRes.Properties.Resources.IDS_Details,
                    this.ItemName);
        }
    }

    private string _itemPath = string.Empty;
    public string ItemPath
    {
        get => _itemPath;
        set => SetProperty(ref _itemPath, value);
    }

    private string _strDuration;
    public string StrDuration
    {
        get => _strDuration;
        set => SetProperty(ref _strDuration, value);
    }

    private bool _isSelected;

    public virtual bool IsSelected
    {
        get => _isSelected;
        set
        {
            // Setting the same value again raises no notification and does not call the selection
            // state.
            if (SetProperty(ref _isSelected, value))
                SelectionState.NotifySelectionChanged();
        }
    }

    /// <summary>
    /// Raised only through InvokeSelectionChanged; the IsSelected setter does not raise it.
    /// </summary>
    public event System.EventHandler<System.EventArgs> SelectionChanged;

    public void InvokeSelectionChanged()
    {
        SelectionChanged?.Invoke(this, System.EventArgs.Empty);
    }

    private bool _isOnline;
    public bool IsOnline
    {
        get => _isOnline;
        set
        {
            // A change of online status changes ShouldShowSize, so that is re-announced, and the
            // selection state is told just as for a change of selection.
            if (SetProperty(ref _isOnline, value))
            {
                OnPropertyChanged(nameof(ShouldShowSize));
                SelectionState.NotifySelectionChanged();
            }
        }
    }

    public virtual bool ShouldShowSize => IsOnline;

    private BinItemOfflineStatus _itemOfflineStatus;
    public BinItemOfflineStatus ItemOfflineStatus
    {
        get => _itemOfflineStatus;
        set => SetProperty(ref _itemOfflineStatus, value);
    }

    private string _strDimensions;
    public string StrDimensions
    {
        get => _strDimensions;
        set => SetProperty(ref _strDimensions, value);
    }

    private string _strSize;
    public string StrSize
    {
        get => _strSize;
        set => SetProperty(ref _strSize, value);
    }

    private System.Tuple<int, int> _itemDimensions;
    public System.Tuple<int, int> ItemDimensions
    {
        get => _itemDimensions;
        set => SetProperty(ref _itemDimensions, value);
    }

    private ulong _itemSize;
    public ulong ItemSize
    {
        get => _itemSize;
        set => SetProperty(ref _itemSize, value);
    }

    private double _itemDuration;
    public double ItemDuration
    {
        get => _itemDuration;
        set => SetProperty(ref _itemDuration, value);
    }

    private double _frameRate;
    public double FrameRate
    {
        get => _frameRate;
        set => SetProperty(ref _frameRate, value);
    }

    /// <summary>
    /// Requests are ignored and CanRename is false, so a subclass that supports renaming has to
    /// override both.
    /// </summary>
    public override void RequestRename(string newName)
    {
    }

    public override bool CanRename => false;
}
