/*
 * Dialog view model holding the URL to show, with no action buttons, no footer and no blur.
 */
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.AssetService;

public class WebContentViewModel : ReusableDialogViewModel
{
    private string _URL;

    public WebContentViewModel(string URL)
    {
        this.URL = URL;
        ShowPrimaryActionButton = false;
        ShowSecondaryActionButton = false;
        ShouldShowFooter = false;
        BlurRadiusAmount = 0d;
        // The dialog can't be shrunk below 654 by 632.
        MinimumWidth = 654d;
        MinimumHeight = 632d;
    }

    public string URL
    {
        get => _URL;
        set
        {
            _URL = value;
            // Change notification fires on every assignment, even when the URL is the same.
            OnPropertyChanged();
        }
    }
}
