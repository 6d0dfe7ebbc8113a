using System.Collections.Generic;
using CamtasiaRecorder.Options;

namespace CamtasiaRecorder.HotKeys
{
    /// <summary>
    /// Registers the recorder's hot keys from the options and reports those that could not be
    /// claimed.
    /// </summary>
    public interface IHotKeyBroker
    {
        List<HotKey> RegisteredHotKeys { get; }
        void RegisterAllHotKeys(RecorderOptions options);
        void RegisterAllHotKeys(List<HotKey> hotKeys);
        void UnregisterAllHotKeys();
    }
}
