/*
 * Code-behind for a XAML-defined context menu; the constructor only loads its markup through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFCamtasia.MediaBin
{
    /// <summary>
    /// Interaction logic for CancelReverseVideoContextMenu.xaml
    /// </summary>
    public partial class CancelReverseVideoContextMenu : ContextMenu
    {
        public CancelReverseVideoContextMenu()
        {
            InitializeComponent();
        }
    }
}
