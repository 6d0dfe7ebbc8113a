/*
 * Dialog content that shows the page for a URL passed to its constructor.
 */
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.AssetService;

public partial class WebContent : ReusableDialogContent
{
    public WebContent(string URL) 
    {
        // The view model is assigned before InitializeComponent loads the XAML.
        ViewModel = new WebContentViewModel(URL);
        InitializeComponent();
    }
}
