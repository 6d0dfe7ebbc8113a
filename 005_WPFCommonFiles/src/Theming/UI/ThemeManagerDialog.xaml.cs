/*
 * Theme manager window that loads its XAML and, each time the window is deactivated, asks the
 * popup behavior to close popups it holds open.
 */
using System;
using System.Windows;
using WPFCommonControls.AttachedBehaviors;

namespace Theming.UI
{
    /// <summary>
    /// Interaction logic for ThemeManagerDialog.xaml
    /// </summary>
    public partial class ThemeManagerDialog : Window
    {
        public ThemeManagerDialog()
        {
            InitializeComponent();
            this.Deactivated += OnDeactivated;
        }

        private void OnDeactivated(object sender, EventArgs e)
        {
            PopupStaysOpenOnClickBehavior.ClosePopupsIfNecessary(true);
        }
    }
}
