/*
 * Contract for a view model that refreshes its remix line section from RemixLineEventArgs.
 */
using InteropDependencies.Annotations;

namespace WPFPropertiesPanel.Annotations;

public interface IRemixArrowAndLineViewModel
{
    void UpdateRemixLineSectionProperties(RemixLineEventArgs args);
}
