/*
 * Wraps a settings dialog. On open it saves a copy of the broker's registered hotkeys and
 * unregisters them all. On OK it registers hotkeys from the edited options, and on cancel it
 * registers the saved copy again, so open must come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CamtasiaRecorder.Options;
using WPFSharedFiles.Extensions;

namespace CamtasiaRecorder.HotKeys
{
    public class HotKeyDialogHelper : IHotKeyDialogHelper
    {
        #region Fields

        private readonly IHotKeyBroker _hotKeyBroker;
        private List<HotKey> _previousRegisteredHotKeys;

        #endregion
        #region Construction/Destruction

        public HotKeyDialogHelper(IHotKeyBroker hotKeyBroker)
        {
            _hotKeyBroker = hotKeyBroker ?? throw new ArgumentNullException(nameof(hotKeyBroker));
        }

        #endregion

        #region IHotKeyDialogHelper Members

        public void UnregisterHotKeysOnDialogOpen()
        {
            // ToList makes a copy because UnregisterAllHotKeys clears the broker's own list
            // instance.
            _previousRegisteredHotKeys = _hotKeyBroker.RegisteredHotKeys.ToList();
            _hotKeyBroker.UnregisterAllHotKeys();
        }

        public void RegisterHotKeysOnDialogOK(RecorderOptions options)
        {
            _hotKeyBroker.RegisterAllHotKeys(options);
        }

        public void RestoreHotKeysOnDialogCancel()
        {
            _hotKeyBroker.RegisterAllHotKeys(_previousRegisteredHotKeys);
        }

        #endregion
    }
}
