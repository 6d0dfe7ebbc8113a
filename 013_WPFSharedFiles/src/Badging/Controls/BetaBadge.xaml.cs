using System.Windows.Controls;

namespace WPFSharedFiles.Badging.Controls
{
    /// <summary>
    /// Interaction logic for BetaBadge.xaml
    /// </summary>
    public partial class BetaBadge : Border
    {
        /// <summary>
        /// The visual content comes from the markup that InitializeComponent loads. The code-behind
        /// adds no behavior.
        /// </summary>
        public BetaBadge()
        {
            InitializeComponent();
        }
    }
}
