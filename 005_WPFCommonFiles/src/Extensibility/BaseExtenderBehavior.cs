/*
 * Base for WPF behaviors that extend their element with feature modules of one type. OnAttached
 * subscribes to the element's Loaded event. On the first Loaded, GetModules fetches the modules,
 * from the feature provider by default, and the subclass's OnExtending receives them. The handler
 * then unsubscribes itself, so extending runs once per attach, and the modules are read at load
 * time, not at attach time.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interactivity;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Composition;

#nullable enable

namespace WPFCommonFiles.Extensibility
{
    public abstract class BaseExtenderBehavior<TFrameworkElement, TFeatureModule> : Behavior<TFrameworkElement>
        where TFrameworkElement : FrameworkElement
        where TFeatureModule : IFeatureModule
    {
        private readonly IFeatureProvider _featureProvider;

        /// <summary>
        /// The parameterless constructor falls back to the shared FeatureProvider.Instance, which
        /// lets markup create the behavior, while the other constructor accepts any provider.
        /// </summary>
        protected BaseExtenderBehavior()
            : this(FeatureProvider.Instance)
        {
        }

        protected BaseExtenderBehavior(IFeatureProvider featureProvider)
        {
            _featureProvider = featureProvider;
        }

        public IFeatureProvider GetFeatureProvider() => _featureProvider;

        protected override void OnAttached()
        {
            AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        private void AssociatedObject_Loaded(object? sender, RoutedEventArgs e)
        {
            OnExtending(GetModules());

            AssociatedObject.Loaded -= AssociatedObject_Loaded;
        }
        protected abstract void OnExtending(IEnumerable<TFeatureModule> modules);
        protected virtual IEnumerable<TFeatureModule> GetModules()
        {
            return _featureProvider.GetModules<TFeatureModule>();
        }
    }
}
