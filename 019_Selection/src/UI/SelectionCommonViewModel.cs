/*
 * Holds the selection state that every selection mode shares: the desktop images, the pointer
 * position, the selected screen rectangle, the flags for magnifier, guidelines, help and region
 * selection with their toggle commands, and the selection mode. Plain setters forward to
 * SetProperty. SelectionMode also raises notices for the four booleans derived from it, because
 * those have no setters of their own to do so.
 */
using System.Windows;
using System.Windows.Input;
using WPFCommonControls.ViewModels;
using WPFCommonViewModel.ViewModel;

namespace Selection.UI;

/// <summary>
/// View Model representing the state of the selection area independent of the selection mode in the Selection UI.
/// </summary>
public class SelectionCommonViewModel : ViewModelBase
{
#region Private Data Members

	/// <summary>
	/// Typed as object, so any value can be bound; nothing here checks its type.
	/// </summary>
	private object              _desktopBitmapSource;
	private object              _grayedBitmapSource;
	/// <summary>
	/// Starts at positive infinity on both axes, a position no finite screen point has, until the
	/// setter assigns one.
	/// </summary>
	private Point               _selectionPoint = new Point(double.PositiveInfinity, double.PositiveInfinity);
	/// <summary>
	/// Starts as an empty rectangle rather than null, so bindings to its members have an object
	/// from the start.
	/// </summary>
	private RectangleViewModel  _selectionScreenRect = new RectangleViewModel(0, 0, 0, 0);
	private bool                _isMagnifierEnabled;
	private ICommand            _toggleMagnifierCommand;
	private ICommand            _updateSelectionPointCommand;
	/// <summary>
	/// Video alone is the default, so IsVideoModeOnly starts true.
	/// </summary>
	private SelectionWindowMode _selectionMode = SelectionWindowMode.Video;
	private bool                _isGuidelinesEnabled;
	private ICommand            _toggleGuidelinesCommand;
	private bool                _isHelpAllowed = true;
	private bool                _isHelpExpanded;
	private ICommand            _toggleHelpExpandedCommand;
	private bool                _isRegionSelectionAllowed = true;

#endregion

#region Public Properties

	public object DesktopBitmapSource
	{
		get => _desktopBitmapSource;
		set => SetProperty(ref _desktopBitmapSource, value);
	}

	public object GrayedBitmapSource
	{
		get => _grayedBitmapSource;
		set => SetProperty(ref _grayedBitmapSource, value);
	}

	public Point SelectionPoint
	{
		get => _selectionPoint;
		set => SetProperty(ref _selectionPoint, value);
	}

	public RectangleViewModel SelectionScreenRect
	{
		get => _selectionScreenRect;
		set => SetProperty(ref _selectionScreenRect, value);
	}

	public bool IsMagnifierEnabled
	{
		get => _isMagnifierEnabled;
		set => SetProperty(ref _isMagnifierEnabled, value);
	}

	public ICommand ToggleMagnifierCommand
	{
		get => _toggleMagnifierCommand;
		set => SetProperty(ref _toggleMagnifierCommand, value);
	}

	public ICommand UpdateSelectionPointCommand
	{
		get => _updateSelectionPointCommand;
		set => SetProperty(ref _updateSelectionPointCommand, value);
	}

	public SelectionWindowMode SelectionMode
	{
		get => _selectionMode;
		set
		{
			// The notices are raised only when SetProperty reports a change. Any new property
			// derived from the mode must be added here, or its bindings go stale.
			if (SetProperty(ref _selectionMode, value))
			{
				OnPropertyChanged(nameof(IsImageMode));
				OnPropertyChanged(nameof(IsVideoMode));
				OnPropertyChanged(nameof(IsVideoModeOnly));
				OnPropertyChanged(nameof(IsAllInOneMode));
			}
		}
	}

	/// <summary>
	/// SelectionWindowMode is tested as flags. With Video | Image, IsVideoMode, IsImageMode and
	/// IsAllInOneMode are true, and IsVideoModeOnly is false because it needs Video alone.
	/// </summary>
	public bool IsVideoMode => _selectionMode.HasFlag(SelectionWindowMode.Video);
	public bool IsVideoModeOnly => _selectionMode == SelectionWindowMode.Video;
	public bool IsImageMode => _selectionMode.HasFlag(SelectionWindowMode.Image);
	public bool IsAllInOneMode => _selectionMode.HasFlag(SelectionWindowMode.Image) && _selectionMode.HasFlag(SelectionWindowMode.Video);

	public bool IsGuidelinesEnabled
	{
		get => _isGuidelinesEnabled;
		set => SetProperty(ref _isGuidelinesEnabled, value);
	}

	public ICommand ToggleGuidelinesCommand
	{
		get => _toggleGuidelinesCommand;
		set => SetProperty(ref _toggleGuidelinesCommand, value);
	}

	public bool IsHelpAllowed
	{
		get => _isHelpAllowed;
		set => SetProperty(ref _isHelpAllowed, value);
	}

	public bool IsHelpExpanded
	{
		get => _isHelpExpanded;
		set => SetProperty(ref _isHelpExpanded, value);
	}

	public ICommand ToggleHelpExpandedCommand
	{
		get => _toggleHelpExpandedCommand;
		set => SetProperty(ref _toggleHelpExpandedCommand, value);
	}

	public bool IsRegionSelectionAllowed
	{
		get => _isRegionSelectionAllowed;
		set => SetProperty(ref _isRegionSelectionAllowed, value);
	}

#endregion
}
