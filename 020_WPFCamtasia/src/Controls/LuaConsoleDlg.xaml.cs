/*
 * Shows a resizable Lua console with no footer, help or action buttons. It hands the script
 * executor and config path to the console.
 */
using System.Windows;
using System.Windows.Controls;
using InteropDependencies;
using ILuaScriptExecutor = WPFCommonFiles.Interfaces.ILuaScriptExecutor;
using WPFCamtasia.UI;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.Controls
{
    public partial class LuaConsoleDlg : ReusableDialogContent
    {
        public LuaConsoleDlg(ILuaScriptExecutor scriptExecutor, string configPath)
        {
            DataContext = new ReusableDialogViewModel { Resizeable = ResizeMode.CanResize };
            ViewModel.ShouldShowFooter = false;
            ViewModel.ShowHelpButton = false;
            ViewModel.ShowPrimaryActionButton = false;
            ViewModel.ShowSecondaryActionButton = false;

            InitializeComponent();

            // The LuaConsole element exists only after InitializeComponent, so the executor and
            // path must be set after it.
            LuaConsole.SetScriptExecutor(scriptExecutor);
            LuaConsole.SetConfigPath(configPath);
        }
    }
}
