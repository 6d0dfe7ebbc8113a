/*
 * Contract for revert commands covering properties, ease-in and ease-out, plus direct reverts of
 * an effect by model name or of one callout property.
 */
using System.Windows.Input;
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel;

public interface IPropertyReverter
{
    ICommand RevertPropertiesCommand { get; }
    ICommand RevertPropertyCommand { get; }

    ICommand RevertEaseInCommand { get; }

    ICommand RevertEaseOutCommand { get; }
    void RevertEffect(string effectModelName);
    void RevertCalloutProperty(PropertyType propertyType, CalloutType calloutType);
}
