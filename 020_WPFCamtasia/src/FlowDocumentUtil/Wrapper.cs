/*
 * Reads and writes flow document text and manages soft line wraps marked with the Unicode line
 * separator character. GetText returns the text with those markers removed, SetText fills the
 * document and applies bold and italic ranges, and ApplyWrapping swaps the existing markers for
 * new ones at given indexes. Two index systems are in play, one counting the markers as characters
 * and one ignoring them; FromWrapIgnoringCharIndex and its helper turn the marker-ignoring kind
 * into document positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using InteropDependencies;
using InteropDependencies.Captions;

namespace WPFCamtasia.FlowDocumentUtil;

public static class Wrapper
{
    private const char WrapChar = '\u2028';
    private const string WrapStr = "\u2028";

    public static string GetText(FlowDocument doc)
    {
        TextRange textRange = new TextRange(doc.ContentStart, doc.ContentEnd);

        string text = textRange.Text.Replace(WrapStr, string.Empty);

        if (text.EndsWith(Environment.NewLine))
        {
            // Drops one trailing line break that the range reports at the document end; the 2
            // matches the two-character Windows newline.
            text = text.Substring(0, text.Length - 2);
        }

        return text;
    }

    public static void SetText(FlowDocument doc, RichText richText)
    {
        TextRange textRange = new TextRange(doc.ContentStart, doc.ContentEnd);
        textRange.Text = richText.Text;

        // Formatting is applied only when both range lists exist; if either is null, the plain
        // text is kept.
        if (richText.BoldRanges == null || richText.ItalicRanges == null)
        {
            return;
        }

        foreach (var range in richText.BoldRanges)
        {
            TextPointer start = Util.FromCharIndex(doc, range.Start);
            TextPointer end = Util.FromCharIndex(doc, range.End);

            // A null pointer from either end skips that range instead of failing.
            if (start != null && end != null)
            {
                var boldRange = new TextRange(start, end);
                boldRange.ApplyPropertyValue(TextElement.FontWeightProperty, FontWeights.Bold);
            }
        }

        foreach (Range<int> range in richText.ItalicRanges)
        {
            TextPointer start = Util.FromCharIndex(doc, range.Start);
            TextPointer end = Util.FromCharIndex(doc, range.End);

            if (start != null && end != null)
            {
                var italicRange = new TextRange(start, end);
                italicRange.ApplyPropertyValue(TextElement.FontStyleProperty, FontStyles.Italic);
            }
        }
    }

    public static IEnumerable<int> WithoutHardWraps(IEnumerable<int> wrapPoints, string text)
    {
        // Keeps only break points inside the text that do not sit at an existing line break: in
        // "ab\ncd", index 3 follows '\n' and index 2 sits on '\n', so both are dropped, while
        // index 1 is kept.
        return wrapPoints.Where(idx => idx >= 1 && idx < text.Length && text[idx - 1] != '\n' && text[idx] != '\r' &&
                                       text[idx] != '\n');
    }

    public static void ApplyWrapping(FlowDocument doc, IEnumerable<int> wrapIndexes)
    {
        List<TextRange> wrapRanges = new List<TextRange>();
        List<int> wrapCollection = new List<int>();

        for (TextPointer textIter = doc.ContentStart; textIter != null; textIter = textIter.GetNextContextPosition(LogicalDirection.Forward))
        {
            string run = textIter.GetTextInRun(LogicalDirection.Forward);
            for (int i = 0; i < run.Length; i++)
            {
                if (run[i] == WrapChar)
                {
                    TextRange wrapRange = new TextRange(textIter.GetPositionAtOffset(i), textIter.GetPositionAtOffset(i + 1));
                    wrapRanges.Add(wrapRange);
                    // Earlier markers are subtracted so the recorded index counts text without
                    // markers; e.g. markers found at 5 and 11 are recorded as 5 and 10.
                    int offset = wrapCollection.Count;
                    wrapCollection.Add(Util.ToCharIndex(doc, wrapRange.Start) - offset);
                }
            }
        }

        // When the wanted indexes match the current ones in value and order, the document is left
        // unchanged.
        if (wrapIndexes.SequenceEqual(wrapCollection))
        {
            return;
        }

        // Remove pre-existing wraps
        foreach (TextRange range in wrapRanges)
        {
            // All old markers are removed before any new one is inserted, so the new indexes are
            // resolved against marker-free text.
            range.Text = string.Empty;
        }

        // Add new wraps
        foreach (var p in Util.FromCharIndex(doc, wrapIndexes.ToList()))
        {
            p.InsertTextInRun(WrapStr);
        }
    }

    public static TextPointer FromWrapIgnoringCharIndex(FlowDocument doc, int index)
    {
        int numWraps = 0;
        foreach (var piece in Util.DocTextPieces(doc))
        {
            // Only interested in runs, not newlines
            if (piece.Type == TextPieceType.Run)
            {
                // Find out how many '\u2028' occur in the run
                int wrapsInRun = piece.Text.Count(ch => ch == WrapChar);

                // The run's end is shifted back by the markers before it and inside it, giving its
                // end in marker-free terms.
                if (index < piece.EndCharIndex - numWraps - wrapsInRun)
                {
                    // E.g. a run starting at 10 after 2 earlier markers starts at 8 marker-free,
                    // so index 9 becomes offset 1 in the run, then moves past any markers inside
                    // it.
                    int realIndex = Wrapper.FromWrapIgnoringCharIndexToCharIndex(piece.Text, index - (piece.StartCharIndex - numWraps));
                    return piece.Run.ContentStart.GetPositionAtOffset(realIndex);
                }

                numWraps += wrapsInRun;
            }
        }
        // Null when the index lies at or past the end of the last run.
        return null;
    }

    public static int FromWrapIgnoringCharIndexToCharIndex(string text, int wrapIgnoringIndex)
    {
        // A negative index maps to the first character.
        if (wrapIgnoringIndex < 0)
        {
            return 0;
        }

        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == '\u2028')
            {
                continue;
            }

            if (wrapIgnoringIndex == 0)
            {
                return i;
            }

            wrapIgnoringIndex -= 1;
        }

        // -1 when the index reaches or passes the number of non-marker characters.
        return -1;
    }
}
