/*
 * Turns the recorder's three shortcut options into system-wide hotkeys bound to recorder commands,
 * and keeps the list of those that registered. The options overload reads the record/pause, stop
 * and add-marker shortcuts and pairs each with its command and display name. It then hands them to
 * the list overload, which registers each through IHotKeyRegistrar. Unassigned shortcuts are
 * skipped, and failures are gathered into one error message. RegisteredHotKeys is the shared
 * state; HotKeyDialogHelper copies it before unregistering.
 */
using System;
using System.Collections.Generic;
using CamtasiaRecorder.Dialogs;
using CamtasiaRecorder.Options;
using CamtasiaRecorder.Properties;
using WPFSharedFiles.Shortcuts;

namespace CamtasiaRecorder.HotKeys
{
    public class HotKeyBroker : IHotKeyBroker
    {
        #region Fields

        private readonly IHotKeyRegistrar _hotKeyRegistrar;
        private readonly IRecorderDialogDisplayer _recorderDialogDisplayer;
        private readonly IRecorderCommands _recorderCommands;

        #endregion
        #region Public Interface

        /// <summary>
        /// This holds only hotkeys whose registration succeeded. Each RegisterAllHotKeys call
        /// rebuilds it and UnregisterAllHotKeys empties it, so it reflects what is currently
        /// active.
        /// </summary>
        public List<HotKey> RegisteredHotKeys { get; } = [];

        #endregion

        #region Construction/Destruction

        public HotKeyBroker(IHotKeyRegistrar hotKeyRegistrar, IRecorderDialogDisplayer recorderDialogDisplayer, IRecorderCommands recorderCommands)
        {
            _hotKeyRegistrar = hotKeyRegistrar ?? throw new ArgumentNullException(nameof(hotKeyRegistrar));
            _recorderDialogDisplayer = recorderDialogDisplayer ?? throw new ArgumentNullException(nameof(recorderDialogDisplayer));
            _recorderCommands = recorderCommands ?? throw new ArgumentNullException(nameof(recorderCommands));
        }

        #endregion
        #region Private Implementation

        /// <summary>
        /// Registers the specified hotkey.
        /// </summary>
        /// <param name="hotKey">The hot key to register.</param>
        ///<returns>True if the hotkey was successfully registered, false if registration failed.</returns>
        bool RegisterHotKey(HotKey hotKey)
        {
            return _hotKeyRegistrar.RegisterHotKey(hotKey.Shortcut.Key, hotKey.Shortcut.Modifiers, hotKey.Command);
        }

        /// <summary>
        /// Unregisters the specified hotkey.
        /// </summary>
        /// <param name="key">The key for the hotkey to unregister.</param>
        /// <param name="modifiers">The keyboard modifiers for the hotkey to unregister.</param>
        /// <returns>False if the hotkey wasn't previously registered or couldn't be unregistered, true otherwise.</returns>
        bool UnregisterHotKey(System.Windows.Input.Key key, System.Windows.Input.ModifierKeys modifiers)
        {
            return _hotKeyRegistrar.UnregisterHotKey(key, modifiers);
        }

        #endregion

        #region IHotKeyBroker interface

        public void RegisterAllHotKeys(RecorderOptions options)
        {
            //We want ALL of these to be set - fail early if a setting is missing.
            var startStopKey = options.Get<ShortcutCombination>(OptionIds.RecordPauseResumeShortcut).Value;
            var stopKey = options.Get<ShortcutCombination>(OptionIds.StopShortcut).Value;
            var addMarkerKey = options.Get<ShortcutCombination>(OptionIds.AddMarkerShortcut).Value;
            
            // The names are resource strings that also appear in the failure message, so each
            // failed hotkey is listed under its own label.
            var hotkeys = new List<HotKey>
            {
                new HotKey(startStopKey, _recorderCommands.ToggleRecordingStateCommand, Resources.IDS_Shortcut_RecordPauseResume),
                new HotKey(stopKey, _recorderCommands.StopRecordingCommand, Resources.IDS_Shortcut_Stop),
                new HotKey(addMarkerKey, _recorderCommands.AddMarkerCommand, Resources.IDS_Shortcut_AddMarker),
            };

            RegisterAllHotKeys(hotkeys);
        }

        public void RegisterAllHotKeys(List<HotKey> hotKeys)
        {
            // Clearing here drops earlier entries without unregistering them. HotKeyDialogHelper
            // therefore unregisters on dialog open before it registers again.
            RegisteredHotKeys.Clear();
            var failedHotKeys = new List<HotKey>();

            foreach (var hotKey in hotKeys)
            {
                // A shortcut equal to EmptyShortcut counts as unassigned: it is not registered,
                // not recorded and not reported as failed.
                if (hotKey.Shortcut == ShortcutCombination.EmptyShortcut) continue;
                if (RegisterHotKey(hotKey))
                {
                    RegisteredHotKeys.Add(hotKey);
                }
                else
                {
                    failedHotKeys.Add(hotKey);
                }
            }
            
            // Failures are reported together after the loop, so hotkeys later in the list are
            // still registered when an earlier one fails.
            if(failedHotKeys.Count > 0) ShowHotKeyRegistrationFailedError(failedHotKeys);
        }

        void ShowHotKeyRegistrationFailedError(List<HotKey> failedHotKeys)
        {
            var failedHotKeyStrings = new List<string>();
            foreach (var hotKey in failedHotKeys)
            {
                // Each failure becomes one indented line of name and key text; two failures give
                // two lines joined by the platform newline.
                var hotKeyShortcutText = ShortcutHelper.KeystrokeToString(hotKey.Shortcut.Key, hotKey.Shortcut.Modifiers);
                var hotKeyErrorString = string.Format(Resources.IDS_Error_Could_Not_Assign_Shortcuts_List_Item, hotKey.Name, hotKeyShortcutText);
                failedHotKeyStrings.Add("     " + hotKeyErrorString);
            }
            var allFailedHotKeysString = string.Join(Environment.NewLine, failedHotKeyStrings);
            var failureMessage = string.Format(Resources.IDS_Error_Could_Not_Assign_Shortcuts, RecorderDefines.RecorderName, allFailedHotKeysString);
            _recorderDialogDisplayer.ShowMessage(failureMessage, System.Windows.MessageBoxImage.Error);
        }

        public void UnregisterAllHotKeys()
        {
            foreach (var hotKey in RegisteredHotKeys)
            {
                // The registrar's result is ignored. The list is cleared afterwards anyway, so a
                // key that failed to unregister is no longer tracked here.
                UnregisterHotKey(hotKey.Shortcut.Key, hotKey.Shortcut.Modifiers);
            }
            RegisteredHotKeys.Clear();
        }

        #endregion
    }
}
