/*
 * Loads the main window's XAML layout, then sets its title from the shared title resource; doing
 * this after InitializeComponent means any Title in the XAML is replaced.
 */
using System.Windows;

namespace SupportTool.Main
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            Title = SupportTool.Resources.ObsaDexSupportTitleText;
        }
    }
}
