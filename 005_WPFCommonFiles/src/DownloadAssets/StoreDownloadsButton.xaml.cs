using System.Windows.Controls.Primitives;

namespace WPFCommonFiles.DownloadAssets {
   /// <summary>
   /// Interaction logic for StoreDownloadsButton.xaml
   /// </summary>
   public partial class StoreDownloadsButton : ToggleButton {
      /// <summary>
      /// Toggle button paired with the downloads popup; all content and styling come from the XAML.
      /// </summary>
      public StoreDownloadsButton() {
         InitializeComponent();
      }
   }
}
