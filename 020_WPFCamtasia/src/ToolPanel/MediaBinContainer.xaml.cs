/*
 * Code-behind for the media bin container, whose constructor only builds the content declared in
 * the partial class's markup.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;



namespace WPFCamtasia.ToolPanel
{
    /// <summary>
    /// Interaction logic for MediaBinContainer.xaml
    /// </summary>
    public partial class MediaBinContainer
    {
        public MediaBinContainer()
        {
            InitializeComponent();
        }

    }
}
