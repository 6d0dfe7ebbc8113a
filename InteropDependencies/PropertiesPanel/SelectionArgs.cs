using System;

namespace InteropDependencies.PropertiesPanel
{
    /// <summary>
    /// What kinds of timeline items the current selection holds.
    /// </summary>
    public class SelectionArgs : EventArgs
    {
        public bool MediaSelected { get; set; }

        public bool RevMediaSelected { get; set; }

        public bool MarkerSelected { get; set; }

        public bool QuizSelected { get; set; }

        public bool TransitionSelected { get; set; }

        /// <summary>
        /// True when the only selected item is a cursor path effect.
        /// </summary>
        public bool CursorPathEffectOnlySelected { get; set; }
    }
}
