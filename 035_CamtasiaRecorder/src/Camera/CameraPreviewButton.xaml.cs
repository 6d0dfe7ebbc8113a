/*
 * Code-behind for a toggle button defined in XAML; it loads its markup and adds no behavior.
 */
using System.Windows;
using System.Windows.Controls;

namespace CamtasiaRecorder.Camera
{
    /// <summary>
    /// Interaction logic for CameraPreviewButton.xaml
    /// </summary>
    public partial class CameraPreviewButton : System.Windows.Controls.Primitives.ToggleButton
    {
        public CameraPreviewButton()
        {
            InitializeComponent();
        }
    }
}
