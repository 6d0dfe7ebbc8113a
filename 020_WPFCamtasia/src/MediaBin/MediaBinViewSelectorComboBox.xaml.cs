/*
 * Code-behind for a combo box whose constructor loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFCamtasia.MediaBin
{
    public partial class MediaBinViewSelectorComboBox
    {
        public MediaBinViewSelectorComboBox() => InitializeComponent();
    }
}
