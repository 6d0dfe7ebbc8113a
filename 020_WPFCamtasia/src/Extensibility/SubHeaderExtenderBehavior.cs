using System.Collections.Generic;
using System.Windows.Controls;
using ObsaDex.ExtensibilityFramework.Camtasia;
using WPFCommonFiles.Extensibility;

namespace WPFCamtasia.Extensibility
{
    /// <summary>
    /// Adds the elements of the sub-header modules to the panel under the main window's header.
    /// </summary>
    public class SubHeaderExtenderBehavior : BaseExtenderBehavior<Panel, ISubHeaderModule>
    {
        protected override void OnExtending(IEnumerable<ISubHeaderModule> modules)
        {
            foreach (var module in modules)
            {
                AssociatedObject.Children.Add(module.GetFrameworkElement());
            }
        }
    }
}
