/*
 * Loads the edit box and gives its text box context menu the control's name scope, so ElementName
 * references inside that menu resolve.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFCamtasia.UI
{
    /// <summary>
    /// Interaction logic for CaptionEditBox.xaml
    /// </summary>
    public partial class CaptionEditBox : UserControl
    {
        public CaptionEditBox()
        {
            InitializeComponent();
            NameScope.SetNameScope(CaptionTextBoxContextMenu, NameScope.GetNameScope(this));
        }
    }
}
