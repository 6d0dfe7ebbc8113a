/*
 * Adds behavior modules to an ItemsControl. The control's DataContext must be a ToolManager, and
 * its BehaviorManager.AddBehavior is handed to the shared logic, which filters and registers each
 * module.
 */
using System.Windows.Controls;
using WPFCamtasia.ViewModel;
using WPFCommonFiles.Extensibility;
using ObsaDex.ExtensibilityFramework.Camtasia;
using System.Collections.Generic;

namespace WPFCamtasia.Extensibility
{
    public class BehaviorCollectionExtender : BaseExtenderBehavior<ItemsControl, IBehaviorModule>
    {
        private readonly BehaviorCollectionExtenderLogic _extenderLogic = new BehaviorCollectionExtenderLogic();

        protected override void OnExtending(IEnumerable<IBehaviorModule> modules)
        {
            var toolManager = (ToolManager)AssociatedObject.DataContext;
            _extenderLogic.OnExtending(modules, toolManager.BehaviorManager.AddBehavior);
        }
    }
}
