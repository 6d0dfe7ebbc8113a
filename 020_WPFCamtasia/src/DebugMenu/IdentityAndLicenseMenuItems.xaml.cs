/*
 * Code-behind for a MenuItem whose content InitializeComponent loads from its markup.
 */
using System.Windows.Controls;

namespace WPFCamtasia.DebugMenu;

public partial class IdentityAndLicenseMenuItems : MenuItem
{
    public IdentityAndLicenseMenuItems()
    {
        InitializeComponent();
    }
}
