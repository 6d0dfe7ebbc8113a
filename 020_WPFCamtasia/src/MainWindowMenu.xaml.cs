using System.Windows;
using System.Windows.Controls;

namespace WPFCamtasia
{
    /// <summary>
    /// Interaction logic for MainWindowMenu.xaml
    /// </summary>
    public partial class MainWindowMenu :Menu
    {
        /// <summary>
        /// Holds the last constructed menu; a second instance replaces it, and it stays null until
        /// one is built.
        /// </summary>
        public static MainWindowMenu Instance { get; private set; }

        public MainWindowMenu()
        {
            InitializeComponent();

            // setting static property for accessing the instance of the mainwindowmenu
            Instance = this;
        }

        /// <summary>
        /// Would be used to close all the menus in MainMenuBar
        /// </summary>
        public void CloseAllMenus()
        {
            // Only top-level entries are closed; children that aren't MenuItem are skipped.
            foreach (var menu in Items)
            {
                // closing the sub menu
                if (menu is MenuItem item)
                {
                    item.IsSubmenuOpen = false;
                }
            }
        }

    }
}
