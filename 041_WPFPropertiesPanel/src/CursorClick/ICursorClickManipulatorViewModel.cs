namespace WPFPropertiesPanel.CursorClick
{
    /// <summary>
    /// View model of a cursor click manipulator, for the left or the right button.
    /// </summary>
    public interface ICursorClickManipulatorViewModel
    {
    }
}
