namespace Selection.State;

/// <summary>
/// One step of a region selection: the provider enters it when it becomes current and leaves it
/// before the next one is entered.
/// </summary>
public abstract class SelectionState
{
    /// <summary>
    /// Creates a state of the given provider.
    /// </summary>
    /// <param name="context">The provider whose window, finders and events the state uses.</param>
    protected SelectionState(RegionSelectionProvider context)
    {
        Context = context ?? throw new ArgumentNullException(nameof(context));
    }

    /// <summary>
    /// Gets the provider that this state belongs to.
    /// </summary>
    protected RegionSelectionProvider Context { get; }

    /// <summary>
    /// Called when the state becomes current.
    /// </summary>
    public abstract void EnterState();

    /// <summary>
    /// Called when another state takes over or the selection ends.
    /// </summary>
    public abstract void LeaveState();
}
