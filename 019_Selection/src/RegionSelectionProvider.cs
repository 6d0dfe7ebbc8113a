using System.Windows;
using Selection.State;
using Selection.UI;

namespace Selection;

/// <summary>
/// Lets the user select a region of the screen in a selection window that covers it. The
/// selection runs through states (<see cref="SelectionState"/>), starting in the multi-region
/// state, where hovering picks the window under the pointer and dragging draws a rectangle.
/// </summary>
public class RegionSelectionProvider : ISelectionProvider
{
    readonly ISelectionWindowFactory _selectionWindowFactory;
    SelectionState _currentState;

    /// <summary>
    /// Creates a provider whose windows come from the factory.
    /// </summary>
    public RegionSelectionProvider(ISelectionWindowFactory selectionWindowFactory, IScreenFinder screenFinder, IWindowFinder windowFinder)
    {
        _selectionWindowFactory = selectionWindowFactory ?? throw new ArgumentNullException(nameof(selectionWindowFactory));
        ScreenFinder = screenFinder ?? throw new ArgumentNullException(nameof(screenFinder));
        WindowFinder = windowFinder ?? throw new ArgumentNullException(nameof(windowFinder));
    }

    public event EventHandler<SelectionEventArgs> SelectionCompleted;

    public event EventHandler SelectionCanceled;

    /// <summary>
    /// Gets the screens' geometry.
    /// </summary>
    public IScreenFinder ScreenFinder { get; }

    /// <summary>
    /// Gets the finder of the window under a point.
    /// </summary>
    public IWindowFinder WindowFinder { get; }

    /// <summary>
    /// Gets the window of the running selection, or null when none runs.
    /// </summary>
    public ISelectionWindow SelectionWindow { get; private set; }

    /// <summary>
    /// Gets the state shared by every step of the running selection.
    /// </summary>
    public SelectionCommonViewModel CommonViewModel { get; private set; }

    /// <summary>
    /// Creates the selection window and enters the first state.
    /// </summary>
    public void StartSelection()
    {
        SelectionWindow = _selectionWindowFactory.CreateSelectionWindow(false);
        SelectionWindow.Initialize();
        CommonViewModel = new SelectionCommonViewModel();
        WindowFinder.Refresh();
        ChangeState(new SelectionMultiRegionState(this, new List<Rect>()));
    }

    /// <summary>
    /// Leaves the current state and closes the selection window.
    /// </summary>
    public void EndSelection()
    {
        _currentState?.LeaveState();
        _currentState = null;
        SelectionWindow?.Close();
        SelectionWindow = null;
    }

    /// <summary>
    /// Leaves the current state and enters the given one.
    /// </summary>
    public void ChangeState(SelectionState newState)
    {
        _currentState?.LeaveState();
        _currentState = newState;
        _currentState.EnterState();
    }

    /// <summary>
    /// Reports a finished selection.
    /// </summary>
    public void OnSelectionCompleted(SelectionEventArgs args)
    {
        SelectionCompleted?.Invoke(this, args);
    }

    /// <summary>
    /// Reports that the user canceled the selection.
    /// </summary>
    public void OnSelectionCanceled()
    {
        SelectionCanceled?.Invoke(this, EventArgs.Empty);
    }
}
