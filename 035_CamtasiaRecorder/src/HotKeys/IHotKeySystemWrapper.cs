using System.Windows.Input;

namespace CamtasiaRecorder.HotKeys
{
    /// <summary>
    /// The system's global hot key calls, wrapped so the registrar can be tested.
    /// </summary>
    public interface IHotKeySystemWrapper
    {
        bool RegisterHotKey(nint hwnd, int id, Key key, ModifierKeys modifiers);
        bool UnregisterHotKey(nint hwnd, int id);
    }
}
