using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.Xaml.Behaviors;

namespace WPFCamtasia.AttachedBehaviors
{
    /// <summary>
    /// Replaces the rich text document with a single plain paragraph each time PlainText changes,
    /// so edits in the box do not stop later updates.
    /// </summary>
    public class UpdateRichTextDocumentWithPlainTextBehavior : Behavior<RichTextBox>
    {
        /// <summary>
        /// This behavior allows us to update the Text Property of a RichTextBox when the UserControl opens
        /// and continue to update even after the user modifies the RichTextBox content. Without the behavior
        /// The Text Property will work only if there is no user modification (binding would be disabled after)
        /// </summary>
        #region Behavior Overrides
        protected override void OnAttached()
        {
            RefreshText();
        }

        protected override void OnDetaching()
        {
        }
        #endregion Behavior Overrides

        #region Dependencies Properties
        public static readonly DependencyProperty PlainTextProperty =
            DependencyProperty.Register(
                "PlainText",
                typeof(string),
                typeof(UpdateRichTextDocumentWithPlainTextBehavior),
                new PropertyMetadata(string.Empty, new PropertyChangedCallback(OnPlainTextChanged)));

        public string PlainText
        {
            get => (string)(GetValue(PlainTextProperty));
            set => SetValue(PlainTextProperty, value);
        }

        /// <summary>
        /// Also runs when the behavior is not yet attached. AssociatedObject is null then, so the
        /// text is applied in OnAttached instead.
        /// </summary>
        private static void OnPlainTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is UpdateRichTextDocumentWithPlainTextBehavior behavior && behavior.AssociatedObject != null)
                behavior.RefreshText();
        }
        #endregion Dependencies Properties

        #region Private Methods
        private void RefreshText()
        {
            // Need to convert back to RichTextBox
            AssociatedObject.Document.Blocks.Clear();
            // Any formatting or extra blocks the user added are discarded, and the whole text
            // becomes one Run in one Paragraph.
            AssociatedObject.Document.Blocks.Add(new Paragraph(new Run(PlainText)));
        }
        #endregion Private Methods
    }
}
