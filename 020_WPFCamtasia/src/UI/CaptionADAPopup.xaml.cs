using System.Windows.Controls.Primitives;

namespace WPFCamtasia.UI
{
    /// <summary>
    /// Interaction logic for CaptionADAPopup.xaml
    /// </summary>
    public partial class CaptionADAPopup : Popup
    {
        public CaptionADAPopup()
        {
            // Builds the popup from its XAML.
            InitializeComponent();
        }
    }
}
