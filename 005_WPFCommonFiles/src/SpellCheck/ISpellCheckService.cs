/*
 * Declares spell checking over text: a yes/no error test, misspelled spans as integer Ranges,
 * suggestions, and a correction from original to suggested text.
 */
using System;
using System.Collections.Generic;
using InteropDependencies;

namespace WPFCommonFiles.SpellCheck;

public interface ISpellCheckService
{
    bool HasSpellingError(string text);

    IEnumerable<Range<int>> GetMisspelledRanges(string text);

    IEnumerable<string> GetSpellingSuggestions(string text);

    void CorrectSpelling(string originalText, string suggestedText);
}
