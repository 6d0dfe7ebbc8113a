using System;

namespace InteropDependencies.Dialog
{
    /// <summary>
    /// Raised by the engine to have a dialog shown; the handler sets <see cref="DialogResult"/>.
    /// </summary>
    public class DialogEventArgs : EventArgs
    {
        public DialogEventArgs(DialogType dialogType)
        {
            DialogType = dialogType;
        }

        public DialogType DialogType { get; }

        public bool DialogResult { get; set; }
    }
}
