/*
 * Bindable state for multi-region selection outside of dragging. It holds the current rectangle as
 * two view-model objects, the list of chosen areas, and commands for picking a window, updating
 * the area for the window under a point, deselecting an area, restarting, finishing, cancelling
 * and entering drag mode. The class stores these values and notifies through SetProperty on each
 * reassignment; the behaviour of the commands lives with whoever assigns them.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using WPFCommonControls.ViewModels;
using WPFCommonViewModel.ViewModel;

namespace Selection.UI;

public class SelectionMultiRegionViewModel
	: ViewModelBase
{
	#region Properties
	public SelectionCommonViewModel Common
	{
		get => _common;
		set => SetProperty(ref _common, value);
	}
	private SelectionCommonViewModel _common;

	public RectangleViewModel SelectionArea
	{
		get => _selectionArea;
		set => SetProperty(ref _selectionArea, value);
	}
	private RectangleViewModel _selectionArea;

	/// <summary>
	/// A separate instance from SelectionArea; each notifies only when it is replaced as a whole.
	/// </summary>
	public RectangleViewModel SelectionAreaInPixels
	{
		get => _selectionAreaInPixels;
		set => SetProperty(ref _selectionAreaInPixels, value);
	}
	private RectangleViewModel _selectionAreaInPixels;

	/// <summary>
	/// A plain list, so in-place edits raise no change notification; a new list must be assigned
	/// for bound views to refresh.
	/// </summary>
	public List<Rect> SelectionAreas
	{
		get => _selectionAreas;
		set => SetProperty(ref _selectionAreas, value);
	}
	private List<Rect> _selectionAreas;

	public ICommand SelectWindowCommand
	{
		get => _selectWindowCommand;
		set => SetProperty(ref _selectWindowCommand, value);
	}
	private ICommand _selectWindowCommand;

	public ICommand FinishMultiSelectionCommand
	{
		get => _finishMultiSelectionCommand;
		set => SetProperty(ref _finishMultiSelectionCommand, value);
	}
	private ICommand _finishMultiSelectionCommand;

	public ICommand RestartMultiSelectionCommand
	{
		get => _restartMultiSelectionCommand;
		set => SetProperty(ref _restartMultiSelectionCommand, value);
	}
	private ICommand _restartMultiSelectionCommand;

	public ICommand DeselectAreaCommand
	{
		get => _deselectAreaCommand;
		set => SetProperty(ref _deselectAreaCommand, value);
	}
	private ICommand _deselectAreaCommand;

	public ICommand UpdateSelectionAreaForWindowAtPointCommand
	{
		get => _updateSelectionAreaForWindowAtPointCommand;
		set => SetProperty(ref _updateSelectionAreaForWindowAtPointCommand, value);
	}
	private ICommand _updateSelectionAreaForWindowAtPointCommand;

	public ICommand EnterDraggingRegionSelectionCommand
	{
		get => _EnterDraggingRegionSelectionCommand;
		set => SetProperty(ref _EnterDraggingRegionSelectionCommand, value);
	}
	private ICommand _EnterDraggingRegionSelectionCommand;

	public ICommand CancelSelectionCommand
	{
		get => _cancelSelectionCommand;
		set => SetProperty(ref _cancelSelectionCommand, value);
	}
	private ICommand _cancelSelectionCommand;
	#endregion
}
