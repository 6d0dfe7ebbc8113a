using InteropDependencies.Annotations;

namespace WPFPropertiesPanel.Annotations;

public interface IRemixShapeViewModel
{
    /// <summary>
    /// Refreshes the shape section from a new selection state.
    /// </summary>
    void UpdateRemixShapeSectionProperties(RemixShapeEventArgs args);
}
