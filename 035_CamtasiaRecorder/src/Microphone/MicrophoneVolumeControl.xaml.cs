/*
 * Code-behind that only runs the generated component initialization.
 */
using System.Windows.Controls;

namespace CamtasiaRecorder.Microphone
{
    public partial class MicrophoneVolumeControl : UserControl
    {
        public MicrophoneVolumeControl()
        {
            InitializeComponent();
        }
    }
}
