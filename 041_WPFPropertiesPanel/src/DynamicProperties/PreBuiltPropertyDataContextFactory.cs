/*
 * Builds cursor click manipulator view models that all share the injected cursor click gate. The
 * two methods differ only in the IsLeftMouseDown flag they set, and each call returns a new
 * instance.
 */
using InteropDependencies.CursorClick;
using WPFPropertiesPanel.CursorClick;

namespace WPFPropertiesPanel.DynamicProperties
{
    public class PreBuiltPropertyDataContextFactory : IPreBuiltPropertyDataContextFactory
    {
        private readonly ICursorClickGate _cursorClickGate;

        public PreBuiltPropertyDataContextFactory(ICursorClickGate cursorClickGate)
        {
            _cursorClickGate = cursorClickGate ?? throw new System.ArgumentNullException(nameof(cursorClickGate));
        }

        public ICursorClickManipulatorViewModel CreateCursorLeftClickManipulator()
        {
            return new CursorClickManipulatorViewModel(_cursorClickGate)
            {
                 IsLeftMouseDown = true
            };
        }

        public ICursorClickManipulatorViewModel CreateCursorRightClickManipulator()
        {
            return new CursorClickManipulatorViewModel(_cursorClickGate)
            {
                IsLeftMouseDown = false
            };
        }
    }
}
