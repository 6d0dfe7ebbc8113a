/*
 * Backs a tooltip popup. Setting ToolTip rebuilds a FlowDocument in which text between <b> and
 * </b> is bold, and exposes it through Document. The help link text, flag, topic and command are
 * plain properties set from outside.
 */
using System.Windows.Documents;
using System.Windows.Input;
using InteropDependencies.ExternalWebAccess;
using WPFCommonControls.ExtensionMethods;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.UI {
    public class TooltipPopupViewModel : ViewModelBase
    {
        private const string _BoldStartTag = "<b>";
        private const string _BoldEndTag = "</b>";

        public string HelpLinkText { get; set; } = WPFElementsRes.Properties.Resources.IDS_Tooltip_HelpLink;
        public bool ShowHelpLink { get; set; }
        public HelpTopics HelpTopic { get; set; }
        public ICommand OpenHelpCommand { get; set; }

        private string _tooltip;

        private void UpdateRichTextContent()
        {
            // A null tooltip leaves the previous Document in place instead of clearing it.
            if (ToolTip == null)
            {
                return;
            }

            var document = new FlowDocument();

            var paragraph = new Paragraph();
            int loc = 0;
            while (true)
            {
                // Find the bold tags
                var boldStartTagIndex = ToolTip.IndexOf(_BoldStartTag, loc, System.StringComparison.Ordinal);
                // The end tag is searched for only after the start tag, so for "<b>x<b>y</b>" the
                // bold text is "x<b>y". A <b> with no later </b> ends the loop and stays as
                // literal text.
                var boldEndTagIndex = boldStartTagIndex == -1 ? -1 : ToolTip.IndexOf(_BoldEndTag, boldStartTagIndex + _BoldStartTag.Length, System.StringComparison.Ordinal);
                if (boldStartTagIndex == -1 || boldEndTagIndex == -1)
                {
                    break;
                }

                // Get string from loc -> bold start tag index (the flat normal part)
                var run1Text = ToolTip.Substring(loc, boldStartTagIndex - loc);
                // Get the text bounded by the tags
                var run2Text =ToolTip.Substring(boldStartTagIndex + _BoldStartTag.Length, boldEndTagIndex - boldStartTagIndex - _BoldStartTag.Length);

                paragraph.Inlines.Add(new Run(run1Text));
                paragraph.Inlines.Add(new Bold(new Run(run2Text)));

                // Example: for "a <b>b</b> c" the loop adds Run "a " and Bold "b". Then loc moves
                // just past </b>, and the next search finds no tag.
                loc = boldEndTagIndex + _BoldEndTag.Length;
            }

            // The text after the last closed tag, which may be empty, is always added as a final
            // plain Run.
            paragraph.Inlines.Add(new Run(ToolTip.Substring(loc)));
            
            document.Blocks.Add(paragraph);

            Document = document;
        }

        public string ToolTip
        {
            get => _tooltip;
            set
            {
                if (SetProperty(ref _tooltip, value))
                {
                    UpdateRichTextContent();
                }
            } 
        }

        private FlowDocument _document;

        public FlowDocument Document
        {
            // Reads return the result of Clone on the stored document, not the stored field
            // itself.
            get => _document.Clone();
            set => SetProperty(ref _document, value);
        } 
    }
}
