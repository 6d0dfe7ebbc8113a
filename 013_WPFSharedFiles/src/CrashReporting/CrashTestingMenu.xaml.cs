/*
 * Menu item whose markup is loaded by InitializeComponent in the constructor.
 */
using System.Windows.Controls;

namespace WPFSharedFiles.CrashReporting;

public partial class CrashTestingMenu : MenuItem
{
    public CrashTestingMenu()
    {
        InitializeComponent();
    }
}
