/*
 * Event data holding the transcript words whose selection changed, split into newly selected and
 * deselected words.
 */
using System;
using System.Collections.Generic;

namespace InteropDependencies.DynamicCaption
{
    /// <summary>
    /// Raised when transcript words were selected or deselected.
    /// </summary>
    public class TranscriptWordSelectionChangedEventArgs : EventArgs
    {
        public TranscriptWordSelectionChangedEventArgs(IReadOnlyList<TranscriptWordSelection> selectedTranscriptWords,
            IReadOnlyList<TranscriptWordSelection> deselectedTranscriptWords)
        {
            // Null becomes a shared empty array, so handlers can read Count and loop without null
            // checks; passing (null, list) gives 0 selected words and the list as deselected.
            SelectedTranscriptWords = selectedTranscriptWords ?? Array.Empty<TranscriptWordSelection>();
            DeselectedTranscriptWords = deselectedTranscriptWords ?? Array.Empty<TranscriptWordSelection>();
        }

        public IReadOnlyList<TranscriptWordSelection> SelectedTranscriptWords { get; }

        public IReadOnlyList<TranscriptWordSelection> DeselectedTranscriptWords { get; }
    }
}
