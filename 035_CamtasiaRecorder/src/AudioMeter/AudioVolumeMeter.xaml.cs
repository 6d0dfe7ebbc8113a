/*
 * Code-behind for a user control that only loads its XAML-defined content when constructed.
 */
namespace CamtasiaRecorder.AudioMeter
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class AudioVolumeMeter : UserControl
    {
        public AudioVolumeMeter()
        {
            InitializeComponent();
        }
    }
}
