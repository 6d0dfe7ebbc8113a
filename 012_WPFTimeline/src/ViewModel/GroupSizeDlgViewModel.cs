/*
 * Dialog state for resizing a group, with an optional lock that ties height to width. The aspect
 * ratio is captured when the lock is turned on. While the lock is on, changing either side sets
 * the other side from that ratio. A reentrancy flag stops the two setters from updating each other
 * in a loop.
 */
using System.Windows;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFTimeline.ViewModel;

public class GroupSizeDlgViewModel : ReusableDialogViewModel
{
    /// <summary>
    /// Set while one side updates the other, so the second setter's write does not bounce back.
    /// </summary>
    private bool _updatingFromAspectRatio;
    private int _groupWidth;
    private int _groupHeight;
    private bool _keepAspectRatio;
    private double _aspectRatio = 1;

    public GroupSizeDlgViewModel(Size startingSize)
    {
        HeaderText = Resources.IDS_Resize_Group_Header;
        PrimaryButtonText = Resources.IDS_Resize_Group_Resize;
        SecondaryButtonText = Resources.IDS_Cancel;

        // Checked casts throw OverflowException for sizes outside the int range. KeepAspectRatio
        // is still false here, so the sides are set independently.
        GroupWidth = checked((int)startingSize.Width);
        GroupHeight = checked((int)startingSize.Height);
    }

    public int GroupWidth
    {
        get => _groupWidth;
        set
        {
            if (SetProperty(ref _groupWidth, value) && KeepAspectRatio && !_updatingFromAspectRatio)
            {
                _updatingFromAspectRatio = true;
                // With width 200 and height 100 locked, the ratio is 2. Setting width to 301 gives
                // 150.5, which Convert.ToInt32 rounds to the even number 150.
                GroupHeight = Convert.ToInt32(_groupWidth / _aspectRatio);
                _updatingFromAspectRatio = false;
            }
        }
    }

    public int GroupHeight
    {
        get => _groupHeight; 
        set
        {
            if (SetProperty(ref _groupHeight, value) && KeepAspectRatio && !_updatingFromAspectRatio)
            {
                _updatingFromAspectRatio = true;
                GroupWidth = Convert.ToInt32(_groupHeight * _aspectRatio);
                _updatingFromAspectRatio = false;
            }
        }
    }

    public bool KeepAspectRatio
    {
        get => _keepAspectRatio;
        set
        {
            // With height 0 the ratio is not recomputed and keeps its previous value, which starts
            // at 1.
            if (SetProperty(ref _keepAspectRatio, value) && _keepAspectRatio && _groupHeight != 0)
            {
                UpdateAspectRatio();
            }
        }
    }

    private void UpdateAspectRatio()
    {
        _aspectRatio = (double)_groupWidth / _groupHeight;
    }
}
