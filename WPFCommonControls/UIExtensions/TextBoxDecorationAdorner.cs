using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace WPFCommonControls.UIExtensions
{
    /// <summary>
    /// Draws the placeholder text and the clear button of <see cref="UIExtensions"/> over a text
    /// box.
    /// </summary>
    internal sealed class TextBoxDecorationAdorner : Adorner
    {
        private const double TextIndent = 2;

        private readonly TextBox _textBox;
        private readonly TextBlock _placeholder;
        private readonly Button _clearButton;
        private readonly VisualCollection _visuals;

        private TextBoxDecorationAdorner(TextBox textBox)
            : base(textBox)
        {
            _textBox = textBox;
            _placeholder = new TextBlock
            {
                IsHitTestVisible = false,
                Opacity = 0.5,
                VerticalAlignment = VerticalAlignment.Center,
                TextTrimming = TextTrimming.CharacterEllipsis
            };
            _clearButton = new Button
            {
                Content = "✕",
                Padding = new Thickness(4, 0, 4, 0),
                Focusable = false,
                Cursor = Cursors.Arrow
            };
            _clearButton.Click += (sender, e) => UIExtensions.OnClearClick(_textBox);
            _visuals = new VisualCollection(this) { _placeholder, _clearButton };

            _textBox.TextChanged += (sender, e) => Update();
            Update();
        }

        protected override int VisualChildrenCount => _visuals.Count;

        /// <summary>
        /// Adds the adorner once the text box is in a tree with an adorner layer, or updates the
        /// one it has.
        /// </summary>
        public static void Attach(TextBox textBox)
        {
            textBox.Loaded -= OnTextBoxLoaded;
            textBox.Loaded += OnTextBoxLoaded;
            if (textBox.IsLoaded)
            {
                AttachNow(textBox);
            }
        }

        protected override Visual GetVisualChild(int index) => _visuals[index];

        protected override Size MeasureOverride(Size constraint)
        {
            _placeholder.Measure(constraint);
            _clearButton.Measure(constraint);
            return AdornedElement.RenderSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            Thickness border = _textBox.BorderThickness;
            Thickness padding = _textBox.Padding;
            double innerHeight = Math.Max(0, finalSize.Height - border.Top - border.Bottom);

            double buttonWidth = _clearButton.Visibility == Visibility.Visible ? _clearButton.DesiredSize.Width : 0;
            _clearButton.Arrange(new Rect(Math.Max(0, finalSize.Width - border.Right - buttonWidth), border.Top, buttonWidth, innerHeight));

            double left = border.Left + padding.Left + TextIndent;
            double width = Math.Max(0, finalSize.Width - left - border.Right - buttonWidth);
            _placeholder.Arrange(new Rect(left, border.Top, width, innerHeight));

            return finalSize;
        }

        private static void OnTextBoxLoaded(object sender, RoutedEventArgs e)
        {
            AttachNow((TextBox)sender);
        }

        private static void AttachNow(TextBox textBox)
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(textBox);
            if (layer == null)
            {
                return;
            }

            TextBoxDecorationAdorner existing = layer.GetAdorners(textBox)?.OfType<TextBoxDecorationAdorner>().FirstOrDefault();
            if (existing != null)
            {
                existing.Update();
                return;
            }

            layer.Add(new TextBoxDecorationAdorner(textBox));
        }

        /// <summary>
        /// The placeholder shows while the text box is empty, the clear button while it holds
        /// text.
        /// </summary>
        private void Update()
        {
            string placeholderText = UIExtensions.GetPlaceholderText(_textBox);
            bool isEmpty = string.IsNullOrEmpty(_textBox.Text);

            _placeholder.Text = placeholderText ?? string.Empty;
            _placeholder.FontFamily = _textBox.FontFamily;
            _placeholder.FontSize = _textBox.FontSize;
            _placeholder.Foreground = _textBox.Foreground;
            _placeholder.Visibility = isEmpty && !string.IsNullOrEmpty(placeholderText) ? Visibility.Visible : Visibility.Collapsed;
            _clearButton.Visibility = UIExtensions.GetIsClearButtonVisible(_textBox) && !isEmpty ? Visibility.Visible : Visibility.Collapsed;

            InvalidateMeasure();
            InvalidateArrange();
        }
    }
}
