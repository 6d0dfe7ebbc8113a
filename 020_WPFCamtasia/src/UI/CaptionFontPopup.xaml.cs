/*
 * Popup whose code-behind only loads the content defined in its markup.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace WPFCamtasia.UI
{
    /// <summary>
    /// Interaction logic for CaptionFontPopup.xaml
    /// </summary>
    public partial class CaptionFontPopup : Popup
    {
        public CaptionFontPopup()
        {
            InitializeComponent();
        }
    }
}
