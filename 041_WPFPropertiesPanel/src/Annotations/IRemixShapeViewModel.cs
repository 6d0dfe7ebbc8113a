/*
 * Contract for a view model that refreshes its remix shape section from the aliased WPFCommonFiles
 * event args.
 */
using InteropDependencies.Annotations;
using RemixShapeEventArgs = WPFCommonFiles.RemixShapeEventArgs;

namespace WPFPropertiesPanel.Annotations;

public interface IRemixShapeViewModel
{
    void UpdateRemixShapeSectionProperties(RemixShapeEventArgs args);
}
