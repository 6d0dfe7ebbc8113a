/*
 * Code-behind that only loads the project settings controls' markup through InitializeComponent.
 */
using System.Windows.Controls;
using WPFCommonControls.ExtensionMethods;

namespace WPFCamtasia.ProjectSettings
{
	/// <summary>
	/// Interaction logic for ProjectSettingsControls.xaml
	/// </summary>
	public partial class ProjectSettingsControls : UserControl
	{
		public ProjectSettingsControls()
		{
			InitializeComponent();
		}
	}
}
