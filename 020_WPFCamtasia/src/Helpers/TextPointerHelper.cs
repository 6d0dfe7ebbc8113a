using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Documents;

namespace WPFCamtasia.Helpers
{
	public static class TextPointerHelper
	{
		/// <summary>
		/// Returns the range of text for the word at this TextPointer
		/// </summary>
		/// <returns>
		/// The TextRange of the word at this TextPointer.  If there is no logical word, such as at
		/// strings of whitespace, null is returned
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0",
			Justification = "not accessible in C#")]
		[SuppressMessage("Microsoft.Globalization", "CA1309:UseOrdinalStringComparison", MessageId = "System.Globalization.CultureInfo.InvariantCulture", Justification = "As this is testing TextPointers, the logical direction will not be String Ordinal.")]
		public static TextRange WordRangeAt(this TextPointer textPtr)
		{
			// A null pointer and a position whose next character is whitespace or a line feed both
			// give null, so callers must handle null rather than an empty range.
			if (textPtr == null || IsPointerAtWhitespace(textPtr)) return null;

			// The start scan moves in the pointer's own logical direction and the end scan moves
			// backward from one step ahead. The TextRange below is built from (end, start), which
			// puts both scans' results into one range whichever way they are ordered.
			var start = GetWordBoundaryPointer(textPtr, ptr => ptr.MoveNext());
			var end = GetWordBoundaryPointer(textPtr.MoveNext(), p => p.MovePrevious());
			var wordRange = new TextRange(end, start);

			// Without this check, a range made only of whitespace after the boundary scan would be
			// returned instead of null.
			return !String.IsNullOrWhiteSpace(wordRange?.Text) ? wordRange : null;
		}

		private static bool IsPointerAtWhitespace(this TextPointer textPointer)
		{
			var next = textPointer.MoveNext();
			if (next == null) return true;
			var range = new TextRange(textPointer, next);
			return String.IsNullOrWhiteSpace(range?.Text) || range.Text.IsLineFeed();
		}

		/// <summary>
		/// Moves to the next word boundary using the function directionalFunc
		/// Example: GetWordBoundaryPointer(pt => pt.GetNextInsertionPosition(LogicalDirection.Forward)) would find the next word break
		/// Example: GetWordBoundaryPointer(pt => pt.GetNextInsertionPosition(LogicalDirection.Backward)) would find the previous word break
		/// </summary>
		/// <returns>
		///  A TextPointer to the next word boundary in the direction specified by directionalFunc
		/// </returns>
		private static TextPointer GetWordBoundaryPointer(this TextPointer textPtr, Func<TextPointer, TextPointer> directionalFunc)
		{
			var pointer = textPtr;
			while (pointer is not null)
			{
				var next = directionalFunc(pointer);
				// The text tested runs from the original pointer to the candidate, so the scan
				// stops as soon as that whole span would contain a break. The last position before
				// the break is returned, not the break itself.
				if (next is null || new TextRange (textPtr, next).Text.IsAtWordBreak()) break;
				pointer = next;
			}
			return pointer;
		}

		private static TextPointer MoveNext(this TextPointer pointer)
		{
			return pointer.GetNextInsertionPosition(pointer.LogicalDirection);
		}

		private static TextPointer MovePrevious(this TextPointer pointer)
		{
			// Logical direction is a binary opposing direction, so this is equivalent to an if-else
			var reverseDirection = (LogicalDirection)(1 - (int)pointer.LogicalDirection);
			return pointer.GetNextInsertionPosition(reverseDirection);
		}

		private static bool IsAtWordBreak(this string strToCheck)
		{
			// An empty or null span counts as a break, which ends the boundary scan at once when
			// no text lies between the two pointers.
			if (String.IsNullOrWhiteSpace(strToCheck)) return true;

			// One character between two glyph-based language characters is treated like a word break, even if it's not whitespace or
			// punctuation, so we'll include it as a low-level word break check
			var glyphLimitCheckCondition = strToCheck.IsGlyphLangugeString() && strToCheck.IsLetterBasedLanguageCharacter();

			// Note: Beginning/ending spaces are word boundaries
			var boundaryCheckConditions = Char.IsWhiteSpace(strToCheck.Last(), 0) || Char.IsWhiteSpace(strToCheck.First(), 0);
			var lineFeedCheckConditions = strToCheck.First().IsLineFeed() || strToCheck.Last().IsLineFeed();

			// Two glyph-language characters at both ends of a span longer than one character mark
			// a break, because such scripts have no spaces between words.
			var crossGlyphCheckCondition = strToCheck.Length > 1 &&
				 strToCheck.First().IsGlyphLangugeString() && strToCheck.Last().IsGlyphLangugeString();

			return glyphLimitCheckCondition || boundaryCheckConditions || lineFeedCheckConditions || crossGlyphCheckCondition;
		}
	}

}
