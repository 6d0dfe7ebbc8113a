/*
 * Feature module contract whose GetUiElement returns a WPF element for display.
 */
using System.Windows;
using ObsaDex.ExtensibilityFramework;

namespace WPFCamtasia.Extensibility
{
    public interface IPanelChildModule : IFeatureModule
    {
        UIElement GetUiElement();
    }
}
