/*
 * Callback type that takes a transition's name and sets that transition's selection state.
 */
namespace WPFPropertiesPanel
{
    public delegate void SetTransitionSelectionStateFunction(string transitionName);
}
