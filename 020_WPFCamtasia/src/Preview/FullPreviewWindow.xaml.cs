/*
 * Code-behind that only loads the full preview window's markup, plus a helper that pauses the
 * editor whenever a PreviewWindowOpenedEvent is published through the event aggregator.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using WPFCommonFiles.Events;
using Prism.Events;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;

namespace WPFCamtasia.Preview
{
    /// <summary>
    /// Interaction logic for FullPreviewWindow.xaml
    /// </summary>
    public partial class FullPreviewWindow : Window
    {
        public FullPreviewWindow()
        {
            InitializeComponent();
        }
    }
}

namespace WPFCamtasia.Preview
{
	public class PlaybackStopper
	{
		private readonly IEventAggregator _eventAggregator;
		private readonly IEditorInterop _editorInterop;

		public PlaybackStopper(IEventAggregator eventAggregator, IEditorInterop editorInterop)
		{
			_eventAggregator = eventAggregator ?? throw new System.ArgumentNullException(nameof(eventAggregator));
			_editorInterop = editorInterop ?? throw new System.ArgumentNullException(nameof(editorInterop));

			// Subscribing in the constructor means pausing works from the moment an instance
			// exists; every publish pauses the editor, and nothing here unsubscribes.
			_eventAggregator.GetEvent<PreviewWindowOpenedEvent>().Subscribe(() =>
			{
				_editorInterop.Pause();
			});
		}
	}
}
