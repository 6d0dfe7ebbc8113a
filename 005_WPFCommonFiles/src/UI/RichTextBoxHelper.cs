/*
 * Provides an attached BoundDocument property so a RichTextBox can get its FlowDocument through a
 * binding; each new attached value is pushed into the control's Document.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using NeverTranslateNS;


namespace WPFCommonFiles.UI {
    public static class RichTextBoxHelper
    {
        /// <summary>
        /// Bindings on this property default to TwoWay unless they give a Mode, and the change
        /// callback runs on every new value.
        /// </summary>
        public static readonly DependencyProperty BoundDocumentProperty = DependencyProperty.RegisterAttached(
            NeverTranslateClass.NeverTranslate("BoundDocument"),
            typeof(FlowDocument),
            typeof(RichTextBoxHelper),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnBoundDocumentChanged));
        public static FlowDocument GetBoundDocument(DependencyObject obj)
        {
            return (FlowDocument)obj.GetValue(BoundDocumentProperty);
        }

        public static void SetBoundDocument(DependencyObject obj, FlowDocument value)
        {
            obj.SetValue(BoundDocumentProperty, value);
        }

        private static void OnBoundDocumentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Null values and targets that are not a RichTextBox are ignored, so a null binding
            // keeps the earlier document.
            if (d is RichTextBox richTextBox && e.NewValue is FlowDocument document)
            {
                richTextBox.Document = document;
            }
        }
    } 
}
