/*
 * Bindable state for the dragging phase of multi-region selection: an anchor point, the current
 * rectangle held as two view-model objects, the list of areas already chosen, and the aspect ratio
 * used to lock the region. The owner supplies the commands for updating, finishing or cancelling
 * the region and for changing the locked ratio; this class only stores them. Every setter goes
 * through SetProperty, so bound views are notified when a value is replaced.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using WPFCommonControls.ViewModels;
using WPFCommonViewModel.ViewModel;

namespace Selection.UI;

public class SelectionMultiDraggingRegionViewModel
	: ViewModelBase
{
	#region Properties
	public SelectionCommonViewModel Common
	{
		get => _common;
		set => SetProperty(ref _common, value);
	}
	private SelectionCommonViewModel _common;

	public Point SelectionAnchorPoint
	{
		get => _selectionAnchorPoint;
		set => SetProperty(ref _selectionAnchorPoint, value);
	}
	private Point _selectionAnchorPoint;


	public RectangleViewModel SelectionArea
	{
		get => _selectionArea;
		set => SetProperty(ref _selectionArea, value);
	}
	private RectangleViewModel _selectionArea;

	/// <summary>
	/// Replacing this instance notifies through SetProperty; whether edits inside the rectangle
	/// notify depends on RectangleViewModel itself.
	/// </summary>
	public RectangleViewModel SelectionAreaInPixels
	{
		get => _selectionAreaInPixels;
		set => SetProperty(ref _selectionAreaInPixels, value);
	}
	private RectangleViewModel _selectionAreaInPixels;

	/// <summary>
	/// A plain list, so adding or removing areas in place raises no notification; bound views
	/// refresh only when a new list is assigned.
	/// </summary>
	public List<Rect> SelectionAreas
	{
		get => _selectionAreas;
		set => SetProperty(ref _selectionAreas, value);
	}
	private List<Rect> _selectionAreas;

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

	public AspectRatio RegionLockingAspectRatio
	{
		get => _regionLockingAspectRatio;
		set => SetProperty(ref _regionLockingAspectRatio, value);
	}
	/// <summary>
	/// Starts unset until the owner assigns a ratio.
	/// </summary>
	private AspectRatio _regionLockingAspectRatio;

	public ICommand UpdateRegionLockingAspectRatioCommand
	{
		get => _updateRegionLockingAspectRatioCommand;
		set => SetProperty(ref _updateRegionLockingAspectRatioCommand, value);
	}
	private ICommand _updateRegionLockingAspectRatioCommand;
	#endregion
}
