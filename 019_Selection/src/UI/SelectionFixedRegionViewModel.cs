/*
 * Holds the bindable state for a fixed selection area: the shared Common state, one selection
 * rectangle, and the update, finish and cancel commands, which are assigned from outside.
 */
using System.Windows.Input;
using WPFCommonControls.ViewModels;
using WPFCommonViewModel.ViewModel;

namespace Selection.UI;

/// <summary>
/// View Model representing the state of the fixed selection area.
/// </summary>
public class SelectionFixedRegionViewModel : ViewModelBase
{
#region Private Data Members

	private SelectionCommonViewModel _common;
	private RectangleViewModel       _selectionArea;
	private ICommand                 _updateSelectionAreaCommand;
	private ICommand                 _finishRegionSelectionCommand;
	private ICommand                 _cancelRegionSelectionCommand;

#endregion

#region Public Properties

	public SelectionCommonViewModel Common
	{
		get => _common;
		set => SetProperty(ref _common, value);
	}

	/// <summary>
	/// Unlike the autodetect and dragging view models, this one keeps no pixel copy of the
	/// rectangle, so only this one needs setting.
	/// </summary>
	public RectangleViewModel SelectionArea
	{
		get => _selectionArea;
		set => SetProperty(ref _selectionArea, value);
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

#endregion
}
