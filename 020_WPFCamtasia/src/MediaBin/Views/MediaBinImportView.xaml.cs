/*
 * Code-behind for a grid whose content and layout come from markup.
 */
using System.Windows.Controls;

namespace WPFCamtasia.MediaBin.Views
{
    public partial class MediaBinImportView : Grid
    {
        public MediaBinImportView()
        {
            InitializeComponent();
        }
    }
}
