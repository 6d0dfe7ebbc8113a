using System.IO;
using System.Windows;
using System.Windows.Controls;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.ProductionInterop;
using WPFCamtasia.ViewModel;
using WPFElementsRes.Properties;

namespace WPFCamtasia.ToolPanel
{
	/// <summary>
	/// Interaction logic for ToolPanelTransition.xaml
	/// </summary>
	public partial class ToolPanelTransition : UserControl
	{
		private string _MediaFolderForImages;

		public ToolPanelTransition()
		{
			InitializeComponent();

			// Path lookup waits for Loaded because MediaFolderForImages searches the visual tree
			// for a MainWindow ancestor.
			Loaded += OnLoad;
		}

		private void OnLoad(object sender, RoutedEventArgs e)
		{
			string presetPreviewFilePathBefore = Path.Combine(MediaFolderForImages, TransitionTypeHelper.GetTransitionPreviewFromMediaFileName());
			string presetPreviewFilePathAfter = Path.Combine(MediaFolderForImages, TransitionTypeHelper.GetTransitionPreviewToMediaFileName());
			var displayName = TransitionTypeHelper.InternalNameFromDisplayName(WPFElementsRes.Properties.Resources.IDS_Transition_Barn);
			// The null-conditional call does nothing when no HoverOverPreviewManager instance
			// exists.
			HoverOverPreviewManager.Instance?.InitServiceWithTransitionName(displayName, presetPreviewFilePathBefore, presetPreviewFilePathAfter);
		}

		/// <summary>
		/// Gets the media folder path.
		/// </summary>
		/// <remarks>
		/// It is not enough to use the static data in GlobalMediaFacade to determine the path to the media folder,
		/// because images for detached editors are located in the project folder instead of the application data folder.
		/// So we need to get the media folder from the MainWindowViewModel.
		/// If the Transition UserControl breaks away from the main window (and the same instance is moved to the detached
		/// window rather than a new instance created), then we will need to update this property accordingly.
		/// </remarks>
		/// <value>The media folder.</value>
		private string MediaFolderForImages
		{
			get
			{
				// The value is cached only once it is non-empty. A null or empty result is looked
				// up again on every read, for example until the control sits inside a MainWindow.
				if (string.IsNullOrEmpty(_MediaFolderForImages))
				{
					MainWindow window = this.FindVisualAncestor<MainWindow>();
					if (window != null)
					{
						MainWindowViewModel mainWindowViewModel = window.DataContext as MainWindowViewModel;
						_MediaFolderForImages = mainWindowViewModel.ProgramInfoGate.GetMediaFolderForImages();
					}
				}
				return _MediaFolderForImages;
			}
		}
	}
}
