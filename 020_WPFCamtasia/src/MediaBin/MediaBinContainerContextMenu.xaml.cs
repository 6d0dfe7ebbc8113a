/*
 * A media bin context menu with an EditInSnagitViewModel dependency property, so XAML can bind an
 * IEditInSnagitViewModel onto the menu and its items.
 */
using System.Windows;
using System.Windows.Controls;

using WPFCamtasia.Snagit;

namespace WPFCamtasia.MediaBin
{
    /// <summary>
    /// Interaction logic for MediaBinContainerContextMenu.xaml
    /// </summary>
    public partial class MediaBinContainerContextMenu : ContextMenu
    {
        /// <summary>
        /// Registered with a null default, so the getter returns null until a value is set or
        /// bound.
        /// </summary>
        public static readonly DependencyProperty EditInSnagitViewModelProperty = DependencyProperty.Register(
            "EditInSnagitViewModel",
                                                                                       typeof (IEditInSnagitViewModel),
                                                                                       typeof (MediaBinContainerContextMenu),
                                                                                       new PropertyMetadata(null));

        public MediaBinContainerContextMenu()
        {
            InitializeComponent();
        }

        public IEditInSnagitViewModel EditInSnagitViewModel
        {
            get { return (IEditInSnagitViewModel)GetValue(EditInSnagitViewModelProperty); }
            set { SetValue(EditInSnagitViewModelProperty, value); }
        }
    }
}
