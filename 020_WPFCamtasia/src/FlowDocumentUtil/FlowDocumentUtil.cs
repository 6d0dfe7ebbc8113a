/*
 * Splits a FlowDocument's paragraphs into a flat sequence of text pieces with running character
 * offsets. It uses that sequence to map between character indexes and TextPointers and to collect
 * bold and italic character ranges. SanitizeText edits a document in place: it drops non-paragraph
 * blocks, empties inline UI containers, flattens spans into leaf inlines that carry the span's
 * weight and style, and clears local property values outside a short list. GetRichText pairs the
 * document text with bold and italic ranges shifted left past the ignored indexes.
 */
using InteropDependencies;
using InteropDependencies.Captions;
using NeverTranslateNS;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;

namespace WPFCamtasia.FlowDocumentUtil
{
	public static class CSUtil
	{
		/// <summary>
		/// indexesToIgnore must be sorted ascending, and because ignoreIdx only moves forward
		/// during one enumeration, range starts and ends must arrive in nondecreasing order too.
		/// Each index is reduced by the count of ignored indexes strictly below it: with ignore
		/// [3,7], range (5,9) becomes (4,7).
		/// </summary>
		public static IEnumerable<Range<int>> WithWrapCharsIgnored(IEnumerable<Range<int>> ranges, List<int> indexesToIgnore)
		{
			int ignoreIdx = 0;
			Func<int,int> mapIndex = idx =>
			{
				// Strict less-than, so an index equal to an ignored index is not shifted by that
				// ignored index.
				while (ignoreIdx < indexesToIgnore.Count && indexesToIgnore[ignoreIdx] < idx)
				{
					++ignoreIdx;
				}
				return idx - ignoreIdx;
			};

			foreach (Range<int> rg in ranges)
			{
				int start = mapIndex(rg.Start);
				int end = mapIndex(rg.End);
				yield return new Range<int>(start,end);
			}
		}

		public static RichText GetRichText(FlowDocument doc, List<int> indexesToIgnore)
		{
			return new RichText(Wrapper.GetText(doc),WithWrapCharsIgnored(Util.GetBoldRanges(doc),indexesToIgnore).ToList(),
				WithWrapCharsIgnored(Util.GetItalicRanges(doc),indexesToIgnore).ToList());
		}

		/// <summary>
		/// Order matters: FlattenSpans copies span weight and style onto leaves as local values,
		/// and the whitelist below keeps FontWeight and FontStyle so the property purge does not
		/// undo that.
		/// </summary>
		public static void SanitizeText(FlowDocument doc)
		{
			Util.DeleteNonTextBlocks(doc);
			// Materialized before the loop because assigning TextRange.Text changes the tree that
			// DocTextPieces walks lazily.
			var pieces = Util.DocTextPieces(doc).ToList();
			foreach(TextPiece piece in pieces)
			{
				if (piece.Type == TextPieceType.InlineUIElement) // Legacy text comments are removed since interop doesn't support them
				{
					piece.TextRange.Text = string.Empty;
				}
			}
			Util.FlattenSpans(doc); // support for rich text spans is limited to bold/italic - spans with any other properties need to be flattened
			var injectedElements = Util.DocDependencyObjects(doc).ToList();

			foreach(var elem in injectedElements)
			{
				LocalValueEnumerator localValues = elem.GetLocalValueEnumerator();
				while (localValues.MoveNext())
				{
					LocalValueEntry curr = localValues.Current;
					DependencyProperty prop = curr.Property;

					// Read-only properties cannot be cleared; ClearValue would throw for them.
					if (prop.ReadOnly) 
					{
						continue;
					}

					/// Whitelist, since we never want FlowDirection, Language, or any future properties added by default to the list of dependency properties
					/// Everything else will be purged from each node so that we don't have issues injecting parts of the tree back
					else if (prop == FrameworkElement.FlowDirectionProperty ||
						prop == FrameworkElement.LanguageProperty ||
						prop == Run.TextProperty ||
						prop == FlowDocument.FontWeightProperty ||
						prop == FlowDocument.FontStyleProperty || 
						prop == FlowDocument.ForegroundProperty) 
					{
						continue;
					}
					elem.ClearValue(curr.Property);
				}
			}
		}
	}
		

	/// <summary>
	/// One unit of document text: a leaf inline or a paragraph end, with its start offset in the
	/// flattened text.
	/// </summary>
	public class TextPiece
	{
		public static TextPiece FromInline(Inline inline)
		{
			return new TextPiece() { Type = TypeOf(inline), Inline = inline };
		}

		public static TextPiece FromParagraphEnd()
		{
			return new TextPiece() { Type = TextPieceType.ParagraphEnd };
		}

		public TextPieceType Type { get; set; }
		public Inline Inline { get; set; }
		public int StartCharIndex { get; set; }
		/// <summary>
		/// Computed from the current Text, so a run starting at 10 with text "Hello" ends at 15,
		/// giving CharRange (10,15).
		/// </summary>
		public int EndCharIndex { get { return StartCharIndex + this.Text.Length; } }
		public Range<int> CharRange { get { return new Range<int>(StartCharIndex, EndCharIndex); } }
		public Run Run { get { return Inline as Run; } }

		public TextRange TextRange
		{
			get
			{
				if (Inline != null)
				{
					return new TextRange(Inline.ContentStart, Inline.ContentEnd);
				}
				// Paragraph-end pieces have no Inline, so they get no range.
				return null;
			}
		}

		public string Text
		{
			get
			{
				switch (this.Type)
				{
					case TextPieceType.Run:
						return Run.Text;
					case TextPieceType.ParagraphEnd:
						return Environment.NewLine;
					case TextPieceType.LineBreak:
						return Environment.NewLine;
					case TextPieceType.InlineUIElement:
						return NeverTranslateClass.NeverTranslate(" ");
				}

				// Unknown pieces contribute zero characters to the offsets.
				return string.Empty;
			}
		}

		public static TextPieceType TypeOf(Inline inline)
		{
			if (inline is Run)
			{
				return TextPieceType.Run;
			}
			else if (inline is LineBreak)
			{
				return TextPieceType.LineBreak;
			}
			else if (inline is InlineUIContainer)
			{
				return TextPieceType.InlineUIElement;
			}
			return TextPieceType.Unknown;
		}
	}

	public static class Util
	{
		private static TextPiece MakeInlinePiece(Inline inline, Func<TextPiece, int> advanceCharIndex)
		{
			TextPiece piece = TextPiece.FromInline(inline);
			// advanceCharIndex reads piece.Text, so Type and Inline must already be set;
			// FromInline sets both before this call.
			piece.StartCharIndex = advanceCharIndex(piece);
			return piece;
		}

		private static TextPiece MakeParagraphEndPiece(Func<TextPiece, int> advanceCharIndex)
		{
			TextPiece piece = TextPiece.FromParagraphEnd();
			piece.StartCharIndex = advanceCharIndex(piece);
			return piece;
		}

		/// <summary>
		/// Spans are descended into and add no characters themselves; only their leaves become
		/// pieces.
		/// </summary>
		public static IEnumerable<TextPiece> DocTextPieces(InlineCollection inlines, Func<TextPiece, int> advanceCharIndex)
		{
			foreach (Inline inline in inlines)
			{
				Span span = inline as Span;
				if (span != null)
				{
					foreach (TextPiece piece in DocTextPieces(span.Inlines, advanceCharIndex))
					{
						yield return piece;
					}
				}
				else
				{
					TextPiece curPiece = MakeInlinePiece(inline, advanceCharIndex);
					yield return curPiece;
				}
			}
		}

		public static IEnumerable<TextPiece> DocTextPieces(FlowDocument doc)
		{
			// charIndex is captured by the closure and restarts at 0 for each enumeration, so
			// offsets are valid only when pieces are taken in order.
			int charIndex = 0;
			Func<TextPiece, int> advanceCharIndex = piece =>
			{
				int startCharIndex = charIndex;
				charIndex += piece.Text.Length;
				return startCharIndex;
			};
			foreach (Block block in doc.Blocks)
			{
				Paragraph para = block as Paragraph;
				if (para != null)
				{
					foreach (TextPiece piece in DocTextPieces(para.Inlines, advanceCharIndex))
					{
						yield return piece;
					}
					// A paragraph end follows every paragraph, the last one included;
					// non-paragraph blocks are skipped and add no offset.
					yield return MakeParagraphEndPiece(advanceCharIndex);
				}
			}
		}

		public static void DeleteNonTextBlocks(FlowDocument doc)
		{
			//for robustness, strip out all blocks that are not paragraphs
			List<Block> blocks = doc.Blocks.ToList();
			// Iterates a copy, since removing from doc.Blocks while enumerating it is not allowed.
			foreach (Block block in blocks)
			{
				Paragraph paragraph = block as Paragraph;
				if (paragraph == null)
				{
					doc.Blocks.Remove(block);
				}
			}
		}

		public static void FlattenSpans(FlowDocument doc)
		{
			List<Block> blocks = doc.Blocks.ToList();
			foreach (Block block in blocks)
			{
				Paragraph para = block as Paragraph;
				if (para != null)
				{
					// Only top-level inlines are tested; nested spans can only exist inside one of
					// these.
					bool hasSpans = para.Inlines.Any(inline => inline is Span);
					if (hasSpans)
					{
						// turn into flat sequence of runs
						List<Inline> allChildNodes = InlineLeafNodes(para.Inlines).ToList();
						para.Inlines.Clear();
						para.Inlines.AddRange(allChildNodes);
					}
				}
			}
		}

		/// <summary>
		/// Any leaf under a span has the span's effective weight and style set locally, overriding
		/// its own: a Normal run inside a bold span becomes bold. Top-level leaves get null and
		/// stay unchanged.
		/// </summary>
		public static IEnumerable<Inline> InlineLeafNodes(InlineCollection inlines, FontWeight? spanFontWeight = null, FontStyle? spanFontStyle = null)
		{
			foreach (Inline inline in inlines.ToList())
			{
				Span span = inline as Span;
				if (span != null)
				{
					foreach (Inline child in InlineLeafNodes(span.Inlines, span.FontWeight, span.FontStyle))
					{
						yield return child;
					}
				}
				else
				{
					if (spanFontWeight != null)
					{
						inline.FontWeight = spanFontWeight.Value;
					}
					if (spanFontStyle != null)
					{
						inline.FontStyle = spanFontStyle.Value;
					}
					yield return inline;
				}

			}
		}

		/// <summary>
		/// Returns null when the index maps to no run position.
		/// </summary>
		public static TextPointer FromCharIndex(FlowDocument doc, int index)
		{
			List<TextPointer> ptrs = FromCharIndex(doc, new[] { index });
			if (ptrs.Count >= 1)
			{
				return ptrs[0];
			}
			return null;
		}

		/// <summary>
		/// Indexes must be ascending, since the enumerator only moves forward. Indexes past the
		/// last run, and positions that resolve to null, are dropped, so the result can be shorter
		/// than the input.
		/// </summary>
		public static List<TextPointer> FromCharIndex(FlowDocument doc, IEnumerable<int> indexes)
		{
			List<TextPointer> pointers = new List<TextPointer>();
			IEnumerator<int> enumIndexes = indexes.GetEnumerator();
			if (!enumIndexes.MoveNext())
			{
				return pointers;
			}
			foreach (TextPiece textPiece in DocTextPieces(doc))
			{
				if (textPiece.Type == TextPieceType.Run)
				{
					// Uses <=, so an index on a run boundary resolves to the end of the earlier
					// run: with runs "Hi" at 0..2 and "Yo" after, index 2 lands after "i".
					while (enumIndexes.Current <= textPiece.EndCharIndex)
					{
						TextPointer ptr = textPiece.Run.ContentStart.GetPositionAtOffset(enumIndexes.Current - textPiece.StartCharIndex);
						if (ptr != null)
						{
							pointers.Add(ptr);
						}

						if (!enumIndexes.MoveNext())
						{
							return pointers;
						}
					}
				}
			}
			return pointers;
		}

		public static int ToCharIndex(FlowDocument doc, TextPointer ptr)
		{
			foreach (TextPiece textPiece in DocTextPieces(doc))
			{
				if (textPiece.Type == TextPieceType.Run)
				{
					// A result of zero or less means ptr is at or before this run's end, and the
					// first such run is used. For a run spanning 4..6, a pointer one position
					// before its end gives 6 + (-1) = 5.
					int offset = textPiece.Run.ContentEnd.GetOffsetToPosition(ptr);
					if (offset <= 0)
					{
						return textPiece.EndCharIndex + offset; // offset is negative here
					}
				}
			}
			// -1 signals a pointer after every run.
			return -1;
		}

		public static List<Range<int>> GetRanges(FlowDocument doc, Func<TextPiece, bool> wantThisPiece)
		{
			return
				(from piece in DocTextPieces(doc) 
				where wantThisPiece(piece) 
				select piece.CharRange).ToList();
		}

		public static List<Range<int>> GetBoldRanges(FlowDocument doc)
		{
			// Any weight other than Normal counts as bold, for example Light as well as SemiBold.
			return GetRanges(doc, piece => piece.Type == TextPieceType.Run && piece.Run.FontWeight != FontWeights.Normal);
		}

		public static List<Range<int>> GetItalicRanges(FlowDocument doc)
		{
			// Only Italic counts; Oblique is not included.
			return GetRanges(doc, piece => piece.Type == TextPieceType.Run && piece.Run.FontStyle == FontStyles.Italic);
		}

		/// <summary>
		/// Pre-order walk; non-span inlines pass null and yield no children.
		/// </summary>
		public static IEnumerable<DependencyObject> DocDependencyObjects(InlineCollection inlines)
		{
			if (inlines != null)
			{
				foreach (Inline inline in inlines)
				{
					yield return inline;
					foreach (DependencyObject x in DocDependencyObjects((inline as Span)?.Inlines))
					{
						yield return x;
					}
				}
			}
		}

		/// <summary>
		/// Every block is yielded, but only paragraphs have their inlines walked.
		/// </summary>
		public static IEnumerable<DependencyObject> DocDependencyObjects(FlowDocument doc)
		{
			foreach (Block block in doc.Blocks)
			{
				yield return block;
				foreach (DependencyObject x in DocDependencyObjects((block as Paragraph)?.Inlines))
				{
					yield return x;
				}
			}
		}
	}
}
