using System;

namespace WPFCommonFiles
{
    /// <summary>
    /// Small message class used to send script updates to the library.
    /// </summary>
    public class UpdateNarrationScriptEventArgs : EventArgs
    {
        /// <summary>
        /// The updated narration script text.
        /// </summary>
        public string ScriptText { get; set; }
    }
}
