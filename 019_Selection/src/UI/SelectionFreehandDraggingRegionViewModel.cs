/*
 * Holds bindable state for freehand region selection while dragging: the shared common view model,
 * the collected selection points, and commands for updating, finishing or cancelling the region.
 * Each setter goes through SetProperty, so bound views are notified when a value is replaced; the
 * commands are assigned from outside rather than built here.
 */
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonViewModel.ViewModel;

namespace Selection.UI;

public class SelectionFreehandDraggingRegionViewModel
	: ViewModelBase
{
	#region Properties
	public SelectionCommonViewModel Common
	{
		get => _common;
		set => SetProperty(ref _common, value);
	}
	private SelectionCommonViewModel _common;

	public PointCollection SelectionPoints
	{
		get => _selectionPoints;
		set => SetProperty(ref _selectionPoints, value);
	}
	/// <summary>
	/// Starts as an empty collection, so a fresh instance never exposes null points.
	/// </summary>
	private PointCollection _selectionPoints = [];

	public ICommand UpdateSelectionAreaCommand
	{
		get => _updateSelectionAreaCommand;
		set => SetProperty(ref _updateSelectionAreaCommand, value);
	}
	private ICommand _updateSelectionAreaCommand;

	public ICommand FinishRegionSelectionCommand
	{
		get => _finishRegionSelectionCommand;
		set => SetProperty(ref _finishRegionSelectionCommand, value);
	}
	private ICommand _finishRegionSelectionCommand;

	public ICommand CancelRegionSelectionCommand
	{
		get => _cancelRegionSelectionCommand;
		set => SetProperty(ref _cancelRegionSelectionCommand, value);
	}
	private ICommand _cancelRegionSelectionCommand;
	#endregion
}
