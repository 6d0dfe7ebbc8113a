/*
 * Bindable state for freehand selection before dragging begins: the shared common view model plus
 * commands to enter dragging mode or cancel. Setters notify through SetProperty, and the owner
 * assigns the commands rather than this class creating them.
 */
using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace Selection.UI;

public class SelectionFreehandRegionViewModel
	: ViewModelBase
{
	#region Properties
	public SelectionCommonViewModel Common
	{
		get => _common;
		set => SetProperty(ref _common, value);
	}
	private SelectionCommonViewModel _common;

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
