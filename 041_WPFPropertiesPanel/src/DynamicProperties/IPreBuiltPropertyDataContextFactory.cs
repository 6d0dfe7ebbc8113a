using WPFPropertiesPanel.CursorClick;

namespace WPFPropertiesPanel.DynamicProperties
{
    /// <summary>
    /// Creates the data contexts of the panel's pre-built property controls.
    /// </summary>
    public interface IPreBuiltPropertyDataContextFactory
    {
        ICursorClickManipulatorViewModel CreateCursorLeftClickManipulator();

        ICursorClickManipulatorViewModel CreateCursorRightClickManipulator();
    }
}
