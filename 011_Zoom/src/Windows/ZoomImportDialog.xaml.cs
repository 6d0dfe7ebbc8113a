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
		/// Only loads the XAML, which declares no content of its own.
		/// </summary>
		public ZoomImportDialog() {
			InitializeComponent();
		}
	}
}
