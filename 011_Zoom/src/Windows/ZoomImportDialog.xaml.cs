using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using CommonManagedRes;
using PluginCommon.UI;
using Routines;
using Zoom.Properties;
using UserControl = System.Windows.Controls.UserControl;

namespace Zoom.Windows {
	public partial class ZoomImportDialog : PluginDialogContent {
		/// <summary>
		/// Loads the XAML: the signed-out view, or the signed-in view once the view model has signed in.
		/// </summary>
		public ZoomImportDialog() {
			InitializeComponent();
		}
	}
}
