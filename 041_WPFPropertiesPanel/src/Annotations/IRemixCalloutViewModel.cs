/*
 * Contract for a view model that refreshes its remix callout section from the aliased
 * WPFCommonFiles event args.
 */
using InteropDependencies.Annotations;
using RemixCalloutEventArgs = WPFCommonFiles.RemixCalloutEventArgs;

namespace WPFPropertiesPanel.Annotations;

public interface IRemixCalloutViewModel
{
    void UpdateRemixCalloutSectionProperties(RemixCalloutEventArgs args);
}
