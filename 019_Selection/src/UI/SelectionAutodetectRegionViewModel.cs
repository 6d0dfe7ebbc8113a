/*
 * Holds the bindable state for selecting an area by pointing at a window or a screen: the
 * selection rectangles, a window handle, the shared Common state and the commands the view
 * invokes. It runs no logic of its own. The commands are assigned from outside, and every setter
 * goes through ViewModelBase.SetProperty so bindings can pick up the new value.
 */
using System;
using System.Windows.Input;
using WPFCommonControls.ViewModels;
using WPFCommonViewModel.ViewModel;

namespace Selection.UI;

/// <summary>
/// View Model representing the state of the autodetect window selection area.
/// </summary>
public class SelectionAutodetectRegionViewModel : ViewModelBase
{
#region Private Data Members

	/// <summary>
	/// This is the same type as the Common property of the dragging and fixed region view models,
	/// and it holds the state that does not depend on the mode.
	/// </summary>
	private SelectionCommonViewModel _common;
	private RectangleViewModel       _selectionArea;
	/// <summary>
	/// Kept apart from SelectionArea; setting one never updates the other, so callers must set
	/// both.
	/// </summary>
	private RectangleViewModel       _selectionAreaInPixels;
	private ICommand                 _finishSelectWindowCommand;
	private ICommand                 _updateSelectionAreaForWindowAtPointCommand;
	private ICommand                 _updateSelectionAreaForScreenCommand;
	private ICommand                 _EnterDraggingRegionSelectionCommand;
	private ICommand                 _cancelSelectionCommand;
	/// <summary>
	/// Stays IntPtr.Zero until a handle is assigned through SelectionWindowHandle.
	/// </summary>
	private IntPtr                   _selectionWindowHandle = IntPtr.Zero;
	private bool                     _enableFullscreenControls;

#endregion

	/// <summary>
	/// Get-only and created with the view model, so the instance never changes and needs no change
	/// notice; ScrollingViewModel raises its own notices for its properties.
	/// </summary>
	public ScrollingViewModel Scrolling { get; } = new ScrollingViewModel();

#region Public Properties

	public SelectionCommonViewModel Common
	{
		get => _common;
		set => SetProperty(ref _common, value);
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

	public IntPtr SelectionWindowHandle
	{
		get => _selectionWindowHandle;
		set => SetProperty(ref _selectionWindowHandle, value);
	}

	public ICommand FinishSelectWindowCommand
	{
		get => _finishSelectWindowCommand;
		set => SetProperty(ref _finishSelectWindowCommand, value);
	}

	public ICommand UpdateSelectionAreaForWindowAtPointCommand
	{
		get => _updateSelectionAreaForWindowAtPointCommand;
		set => SetProperty(ref _updateSelectionAreaForWindowAtPointCommand, value);
	}

	public ICommand UpdateSelectionAreaForScreenCommand
	{
		get => _updateSelectionAreaForScreenCommand;
		set => SetProperty(ref _updateSelectionAreaForScreenCommand, value);
	}

	public ICommand EnterDraggingRegionSelectionCommand
	{
		get => _EnterDraggingRegionSelectionCommand;
		set => SetProperty(ref _EnterDraggingRegionSelectionCommand, value);
	}

	public ICommand CancelSelectionCommand
	{
		get => _cancelSelectionCommand;
		set => SetProperty(ref _cancelSelectionCommand, value);
	}

	public bool EnableFullscreenControls
	{
		get => _enableFullscreenControls;
		set => SetProperty(ref _enableFullscreenControls, value);
	}
#endregion
}
