/*
 * Fills a WPF Panel with the UI elements of feature modules whose interface type is chosen at run
 * time through the ModuleType dependency property. GetModules asks the feature provider for
 * modules of that type. OnExtending appends each module's element to the panel's Children in the
 * order the modules arrive, after any children already there. ModuleType must be set before
 * modules are requested, because building a generic method for a null type throws.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ObsaDex.ExtensibilityFramework.Composition;
using WPFCommonViewModel.ViewModel;
using WPFCommonFiles.Extensibility;

namespace WPFCamtasia.Extensibility
{
    public class PanelElementExtenderBehavior : BaseExtenderBehavior<Panel, IPanelChildModule>
    {
        public static readonly DependencyProperty ModuleTypeProperty = DependencyProperty.Register(
            nameof(ModuleType), typeof(Type), typeof(PanelElementExtenderBehavior), new PropertyMetadata(null));

        public Type ModuleType
        {
            get { return (Type)GetValue(ModuleTypeProperty); }
            set { SetValue(ModuleTypeProperty, value); }
        }

        public PanelElementExtenderBehavior()
        {}

        public PanelElementExtenderBehavior(IFeatureProvider featureProvider)
            : base(featureProvider)
        {}

        protected override IEnumerable<IPanelChildModule> GetModules()
        {
            // This is like GetFeatureProvider().GetModules<ModuleType>()
            var method = typeof(IFeatureProvider).GetMethod("GetModules").MakeGenericMethod(ModuleType);
            // The cast works when ModuleType is a reference type that implements
            // IPanelChildModule, through the covariance of IEnumerable<T>; otherwise it can fail
            // with InvalidCastException.
            return (IEnumerable<IPanelChildModule>)method.Invoke(GetFeatureProvider(), null);
        }

        protected override void OnExtending(IEnumerable<IPanelChildModule> modules)
        {
            foreach (var module in modules)
            {
                AssociatedObject.Children.Add(module.GetUiElement());
            }
        }
    }
}
