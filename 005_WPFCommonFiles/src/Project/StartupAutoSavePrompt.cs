/*
 * Code-behind for a Border-based prompt; the constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;
using System.Windows.Threading;

namespace WPFCommonFiles.Project
{
    public partial class StartupAutoSavePrompt : Border
    {
        public StartupAutoSavePrompt()
        {
            InitializeComponent();
        }
    }
}
