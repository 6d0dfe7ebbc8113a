/*
 * Size control whose constructor only builds its markup; no logic lives in this code.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFCommonFiles.Exporter.SmartPlayer
{
    public partial class SmartPlayerSizeControl : System.Windows.Controls.UserControl
    {
        public SmartPlayerSizeControl()
        {
            InitializeComponent();
        }
    }
}
