/*
 * A single parameterless UpdateProperties hook, so callers trigger a refresh without passing data.
 */
namespace WPFPropertiesPanel.DynamicProperties
{
    public interface IPropertyUpdater
    {
        void UpdateProperties();
    }
}
