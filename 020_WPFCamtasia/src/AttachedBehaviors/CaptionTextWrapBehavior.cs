/*
 * Keeps a RichTextBox's FlowDocument and the bound RichText value in step, and lays the caption
 * text out on wrapped lines. A user edit raises TextChanged: the handler repairs a deleted wrap
 * character, sanitizes the document, publishes the extracted RichText and rewraps. A RichText set
 * from outside is written into the document and then rewrapped. Both directions share
 * _RichTextSyncingInProgress, so writes made by one direction don't start the other.
 * ReWrapDocument caches the wrap and split indexes that the delete check and the fading read
 * later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

using Microsoft.Xaml.Behaviors;

using InteropDependencies.Captions;

using WPFCamtasia.ViewModel;

namespace WPFCamtasia.AttachedBehaviors
{
    internal class CaptionTextWrapBehavior : Behavior<RichTextBox>
    {
        /// <summary>
        /// Only a SolidColorBrush can be scaled, and any other brush type gives null. The result is
        /// a new brush, so the document's Foreground itself is not changed.
        /// </summary>
        private static Brush BrushTimesOpacity(Brush brush, double opacity)
        {
            var solidBrush = brush as SolidColorBrush;
            if (solidBrush == null) return null;
            return new SolidColorBrush { Color = ColorTimesOpacity(solidBrush.Color, opacity) };
        }

        private static Color ColorTimesOpacity(Color color, double opacity)
        {
            // Only alpha is scaled and RGB is kept: A=255 at opacity 0.3 gives 76.5, which
            // Math.Round's round-half-to-even turns into 76.
            return Color.FromArgb((byte)Math.Round(opacity*color.A), color.R, color.G, color.B);
        }

        #region Fields

        // DP properties and DP wrappers

        public static readonly DependencyProperty RichTextProperty;

        /// <summary>
        /// Registered without a change callback, so a new wrapper takes effect only at the next
        /// rewrap.
        /// </summary>
        public static readonly DependencyProperty ITextWrapperProperty;

        /// <summary>
        /// Its callback only re-runs the fading, and the colours used come from the document's
        /// Foreground, not from this brush's value.
        /// </summary>
        public static readonly DependencyProperty TextBrushProperty;

        // Instance variables

        private bool _RichTextSyncingInProgress;
        private int _CachedSplitIndex = -1;
        /// <summary>
        /// Null until the first rewrap; after that it holds the wrap character indexes from the
        /// last ReWrapDocument.
        /// </summary>
        private List<int> _CachedWrapIndexes;

        #endregion Fields

        #region Constructors
        
        // Static constructor to initialize DP properties
        
        static CaptionTextWrapBehavior()
        {
            RichTextProperty = DependencyProperty.Register(
                "RichText",
                typeof(RichText),
                typeof(CaptionTextWrapBehavior),
                new PropertyMetadata(new PropertyChangedCallback(OnRichTextChanged)));

            ITextWrapperProperty = DependencyProperty.Register(
                "TextWrapper",
                typeof(ITextWrapper),
                typeof(CaptionTextWrapBehavior));

            TextBrushProperty = DependencyProperty.Register(
                "TextBrush",
                typeof(Brush),
                typeof(CaptionTextWrapBehavior),
                new PropertyMetadata(null, new PropertyChangedCallback(OnTextBrushChanged)));
        }

        #endregion Constructors

        #region Methods

        protected override void OnAttached()
        {
            AssociatedObject.TextChanged += RichTextBox_TextChanged;
        }

        /// <summary>
        /// The steps run in this order because the wrap repair edits the document before it is
        /// sanitized and read back, and GetRichText is given the previous layout's wrap indexes.
        /// Setting RichText fires OnRichTextChanged, which sees the flag and skips writing the same
        /// value back into the document.
        /// </summary>
        private void RichTextBox_TextChanged(Object sender, TextChangedEventArgs e)
        {
            if (_RichTextSyncingInProgress) return;
            _RichTextSyncingInProgress = true;

            IfUserDeletedALineWrapFixIt(e);

            FlowDocumentUtil.CSUtil.SanitizeText(AssociatedObject.Document);
            RichText = FlowDocumentUtil.CSUtil.GetRichText(AssociatedObject.Document, _CachedWrapIndexes);
            ReWrapDocument();

            _RichTextSyncingInProgress = false;
        }

        public RichText RichText
        {
            get { return (RichText)GetValue(RichTextProperty); }
            set { SetValue(RichTextProperty, value); }
        }

        #region DP OnPropertyChanged

        private static void OnRichTextChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var wrapBehavior = o as CaptionTextWrapBehavior;
            if (wrapBehavior != null)
                wrapBehavior.OnRichTextChanged((RichText)e.NewValue);
        }

        /// <summary>
        /// A null value leaves the document as it is. When the flag is set, the value came from the
        /// document itself, so it is not written back.
        /// </summary>
        private void OnRichTextChanged(RichText newRichText)
        {
            if (newRichText == null) return;
            if (!_RichTextSyncingInProgress)
            {
                _RichTextSyncingInProgress = true;
                FlowDocumentUtil.Wrapper.SetText(this.AssociatedObject.Document, newRichText);
                this.ReWrapDocument();
                _RichTextSyncingInProgress = false;
            }
        }

        #endregion DP OnPropertyChanged

        public ITextWrapper TextWrapper
        {
            get { return (ITextWrapper)GetValue(ITextWrapperProperty); }
            set { SetValue(ITextWrapperProperty, value); }
        }

        public Brush TextBrush
        {
            get { return (Brush)GetValue(TextBrushProperty); }
            set { SetValue(TextBrushProperty, value); }
        }

        #region DP OnPropertyChanged

        private static void OnTextBrushChanged(Object sender, DependencyPropertyChangedEventArgs e)
        {
            var wrapBehavior = sender as CaptionTextWrapBehavior;
            if (wrapBehavior == null) return;
            wrapBehavior.OnTextBrushChanged();
        }

        public void OnTextBrushChanged()
        {
            this.FadeOutExcessText();
        }

        #endregion

        /// <summary>
        /// When the single deleted character was a wrap, one more symbol next to the caret is
        /// removed in the caret's logical direction (+1 forward, -1 backward). At the document's
        /// edge GetPositionAtOffset gives null, and nothing more is deleted.
        /// </summary>
        private void IfUserDeletedALineWrapFixIt(TextChangedEventArgs e)
        {
            if (!this.DidUserDeleteALineWrapChar(e)) return;

            TextPointer endLineDelimiter = this.AssociatedObject.CaretPosition.GetPositionAtOffset(
                this.AssociatedObject.CaretPosition.LogicalDirection == LogicalDirection.Forward ? 1 : -1);
            if (endLineDelimiter == null) return;
            
            new TextRange(this.AssociatedObject.CaretPosition, endLineDelimiter).Text = String.Empty;
        }

        /// <summary>
        /// Returns true only for exactly one change that removes exactly one symbol at a cached
        /// wrap position. The k-th cached index (0-based) is matched at index plus k, so with
        /// cached [10, 25] the char indexes 10 and 26 match.
        /// </summary>
        private bool DidUserDeleteALineWrapChar(TextChangedEventArgs e)
        {
            if (e.Changes.Count != 1)
                return false;

            var change = e.Changes.First();
            if (change.RemovedLength != 1)
                return false;

            TextPointer wordStart = this.AssociatedObject.Document.ContentStart.GetPositionAtOffset(change.Offset);
            int wordStartCharIndex = FlowDocumentUtil.Util.ToCharIndex(this.AssociatedObject.Document, wordStart);


            if (_CachedWrapIndexes != null)
                for (int wordWrapsLength = 0; wordWrapsLength < _CachedWrapIndexes.Count; wordWrapsLength++)
                    if (wordStartCharIndex == _CachedWrapIndexes[wordWrapsLength] + wordWrapsLength)
                        return true;

            return false;
        }

        private void ReWrapDocument()
        {
            int splitIndex = -1;
            string text = FlowDocumentUtil.Wrapper.GetText(this.AssociatedObject.Document);
            var textWrapper = this.TextWrapper;
            // splitIndex stays -1 unless WordWrapIndexes sets it through ref. With no TextWrapper,
            // ApplyWrapping gets an empty list.
            var wordWrapIndexes = textWrapper == null
                ? new List<int>()
                : FlowDocumentUtil.Wrapper.WithoutHardWraps(textWrapper.WordWrapIndexes(this.RichText, ref splitIndex), text).ToList();

            FlowDocumentUtil.Wrapper.ApplyWrapping(this.AssociatedObject.Document, wordWrapIndexes);

            // Caching comes before the fading because FadeOutExcessText reads _CachedSplitIndex.
            _CachedWrapIndexes = wordWrapIndexes;
            _CachedSplitIndex = splitIndex;
            
            this.FadeOutExcessText();
        }

        private void FadeOutExcessText()
        {
            // The TextBrush callback can fire before the behavior is attached.
            if (AssociatedObject == null) return;

            FlowDocument flowDoc = AssociatedObject.Document;
            // A negative split, or one that maps to no pointer, puts the boundary at ContentEnd,
            // so the faded range is empty.
            TextPointer endOfRichText = _CachedSplitIndex < 0
                ? flowDoc.ContentEnd 
                : FlowDocumentUtil.Wrapper.FromWrapIgnoringCharIndex(flowDoc, _CachedSplitIndex);
            if (endOfRichText == null) endOfRichText = flowDoc.ContentEnd;

            var defaultTextRange = new TextRange(flowDoc.ContentStart, endOfRichText);
            var fadedTextRange = new TextRange(endOfRichText, flowDoc.ContentEnd);
            // Both ranges are recoloured on every call, so text faded under an earlier split
            // becomes normal again when the split moves.
            defaultTextRange.ApplyPropertyValue(FlowDocument.ForegroundProperty, flowDoc.Foreground);
            fadedTextRange.ApplyPropertyValue(FlowDocument.ForegroundProperty, BrushTimesOpacity(flowDoc.Foreground, 0.3));
        }

        #endregion Methods

    }

}
