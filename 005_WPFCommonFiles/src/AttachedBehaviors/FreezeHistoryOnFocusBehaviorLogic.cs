/*
 * Tracks whether the element has focus and brackets that period with StartControlEdit and
 * EndControlEdit calls of a single freeze type on an IHistoryFreezer.
 */
using System;
using InteropDependencies.Project;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class FreezeHistoryOnFocusBehaviorLogic
    {
        public FreezeHistoryOnFocusBehaviorLogic(IHistoryFreezer historyFreezer, FreezeType freezeType)
        {
            _historyFreezer = historyFreezer ?? throw new ArgumentNullException("historyFreezer");
            _freezeType = freezeType;
        }

        public void FreezeHistoryOnMouseDown()
        {
            // A click while already focused ends the current edit and starts a new one, so each
            // click begins its own edit.
            if (_hasFocus)
            {
                _historyFreezer.EndControlEdit(_freezeType, false);
                _historyFreezer.StartControlEdit(_freezeType);
            }
        }

        public void FreezeHistoryOnFocus()
        {
            // The behavior wires both GotFocus and GotKeyboardFocus here, and this flag keeps the
            // second event from starting another edit.
            if (_hasFocus)
            {
                return;
            }

            _historyFreezer.StartControlEdit(_freezeType);
            _hasFocus = true;
        }

        public void UnfreezeHistoryOnUnfocus()
        {
            if (_hasFocus)
            {
                _historyFreezer.EndControlEdit(_freezeType, false);
                _hasFocus = false;
            }
        }

        private readonly IHistoryFreezer _historyFreezer;
        private readonly FreezeType _freezeType;
        private bool _hasFocus;
    }
}
