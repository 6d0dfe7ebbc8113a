/*
 * Holds the bindable state for drawing a region by dragging: an anchor point, the selection
 * rectangle in two forms, a locking aspect ratio, guidelines, the shared Common state, and the
 * commands to update, finish or cancel. It only stores values; the commands that act on them are
 * assigned from outside.
 */
using System.Windows;
using System.Windows.Input;
using WPFCommonControls.ViewModels;
using WPFCommonViewModel.ViewModel;

namespace Selection.UI;

/// <summary>
/// View Model representing the state of the dragging region selection area.
/// </summary>
public class SelectionDraggingRegionViewModel : ViewModelBase
{
#region Private Data Members

	private SelectionCommonViewModel _common;
	/// <summary>
	/// Defaults to (0,0) until set; nothing in this class derives SelectionArea from it.
	/// </summary>
	private Point                    _selectionAnchorPoint;
	private RectangleViewModel       _selectionArea;
	private RectangleViewModel       _selectionAreaInPixels;
	private ICommand                 _updateSelectionAreaCommand;
	private ICommand                 _finishRegionSelectionCommand;
	private ICommand                 _cancelRegionSelectionCommand;
	/// <summary>
	/// Only stored here; nothing in this class applies the ratio to SelectionArea.
	/// </summary>
	private AspectRatio              _regionLockingAspectRatio;
	private ICommand                 _updateRegionLockingAspectRatioCommand;
	/// <summary>
	/// Readonly and exposed without a setter, so the same instance lives as long as the view model
	/// and Guidelines never raises a change notice.
	/// </summary>
	private readonly GuidelinesViewModel _guidelines = new GuidelinesViewModel();

#endregion

#region Public Properties

	public SelectionCommonViewModel Common
	{
		get => _common;
		set => SetProperty(ref _common, value);
	}

	public Point SelectionAnchorPoint
	{
		get => _selectionAnchorPoint;
		set => SetProperty(ref _selectionAnchorPoint, value);
	}

	public RectangleViewModel SelectionArea
	{
		get => _selectionArea;
		set => SetProperty(ref _selectionArea, value);
	}

	public RectangleViewModel SelectionAreaInPixels
	{
		get => _selectionAreaInPixels;
		set => SetProperty(ref _selectionAreaInPixels, value);
	}

	public ICommand UpdateSelectionAreaCommand
	{
		get => _updateSelectionAreaCommand;
		set => SetProperty(ref _updateSelectionAreaCommand, value);
	}

	public ICommand FinishRegionSelectionCommand
	{
		get => _finishRegionSelectionCommand;
		set => SetProperty(ref _finishRegionSelectionCommand, value);
	}

	public ICommand CancelRegionSelectionCommand
	{
		get => _cancelRegionSelectionCommand;
		set => SetProperty(ref _cancelRegionSelectionCommand, value);
	}

	public GuidelinesViewModel Guidelines => _guidelines;

	public AspectRatio RegionLockingAspectRatio
	{
		get => _regionLockingAspectRatio;
		set => SetProperty(ref _regionLockingAspectRatio, value);
	}

	public ICommand UpdateRegionLockingAspectRatioCommand
	{
		get => _updateRegionLockingAspectRatioCommand;
		set => SetProperty(ref _updateRegionLockingAspectRatioCommand, value);
	}

#endregion
}
