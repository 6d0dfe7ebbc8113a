/*
 * A feature module that also supplies a list of extension menu items.
 */
using System.Collections.Generic;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Camtasia;

namespace WPFCommonFiles.Extensibility
{
    public interface IMenuModule : IFeatureModule
    {
        List<IExtensionMenuItemModule> MenuItems { get; }
    }
}
