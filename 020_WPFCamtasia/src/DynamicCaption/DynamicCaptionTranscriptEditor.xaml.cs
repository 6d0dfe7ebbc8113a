/*
 * Code-behind for the transcript word list. When a word's text box gains focus, it passes that
 * word to the TranscriptEditorViewModel set as DataContext, which moves the playhead. It follows
 * DataContext changes to stay subscribed to the current view model's RequestScrollIntoView. It
 * answers each scroll request by asking the list's VirtualizingWrapPanel to bring that index into
 * view.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.CustomControls.Virtualization;
using WPFCommonFiles.DynamicCaption;
using WPFCommonFiles.EventArguments;

namespace WPFCamtasia.DynamicCaption
{
    /// <summary>
    /// Interaction logic for DynamicCaptionTranscriptEditor.xaml
    /// </summary>
    public partial class DynamicCaptionTranscriptEditor : Grid
    {
        #region Init

        public DynamicCaptionTranscriptEditor()
        {
            InitializeComponent();
        }

        #endregion

        #region Functions   

        /// <summary>
        /// The panel is the first visual child of the ItemsPresenter and exists only after the
        /// template is applied, so it is looked up on the first scroll request and then cached. If
        /// that child is not a VirtualizingWrapPanel, the field stays null and the next request
        /// searches again.
        /// </summary>
        private void FindVirtualizingWrapPanel()
        {
            if (_virtualizingWrapPanel != null)
            {
                return;
            }

            var itemsPresenter = WordItemsControl.FindChildInVisualTree<ItemsPresenter>();
            if (itemsPresenter != null)
            {
                _virtualizingWrapPanel = VisualTreeHelper.GetChild(itemsPresenter, 0) as VirtualizingWrapPanel;
            }
        }

        /// <summary>
        /// Does nothing unless the sender is a FrameworkElement whose DataContext is a word view
        /// model and this control's DataContext is a TranscriptEditorViewModel.
        /// </summary>
        public void TextBox_GotFocusHandler(object sender, RoutedEventArgs e)
        {
            var textBox = sender as FrameworkElement;
            if (textBox != null)
            {
                if ((textBox.DataContext is DynamicCaptionWordViewModel word))
                {
                    var transcriptEditorViewModel = this.DataContext as TranscriptEditorViewModel;
                    transcriptEditorViewModel?.WordFocused(word);
                }

            }
        }

        #endregion

        private VirtualizingWrapPanel _virtualizingWrapPanel;

        /// <summary>
        /// Moves the scroll subscription from the old view model to the new one so only the current
        /// context can scroll the list; both casts throw if a non-null context is not a
        /// TranscriptEditorViewModel.
        /// </summary>
        private void WordItemsControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != null)
            {
                var vm = (TranscriptEditorViewModel) e.OldValue;
                vm.RequestScrollIntoView -= OnRequestScrollIntoView;
            }

            if (e.NewValue != null)
            {
                var vm = (TranscriptEditorViewModel) e.NewValue;
                vm.RequestScrollIntoView += OnRequestScrollIntoView;
            }
        }

        /// <summary>
        /// If no panel has been found yet, the request is dropped.
        /// </summary>
        private void OnRequestScrollIntoView(object sender, RequestScrollIndexIntoViewArgs e)
        {
            FindVirtualizingWrapPanel();
            _virtualizingWrapPanel?.BringIndexIntoViewPublic(e.Index);
        }
    }
}
