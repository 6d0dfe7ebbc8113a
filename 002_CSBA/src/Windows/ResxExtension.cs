/*
 * XAML markup extension that returns a localized resource string and keeps the target updated.
 * ProvideValue records how to write to the target, and each culture change rereads the string and
 * replays every recorded write.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;
using CSBA.Localization;
using CSBA.Properties;

namespace CSBA.Windows
{
    public class ResxExtension : MarkupExtension
    {
        public string ResourceName { get; }
        
        private DependencyObject _targetObject;
        
        private DependencyProperty _targetProperty;
        
        private Action<string> _updateAction;

        public ResxExtension(string resourceName)
        {
            ResourceName = resourceName;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var provideValueTarget = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;

            if (provideValueTarget != null)
            {
                _targetObject = provideValueTarget.TargetObject as DependencyObject;
                var targetObject = _targetObject;

                // Removing before adding keeps a single subscription for this instance even when
                // ProvideValue runs more than once.
                CultureObserver.CultureChanged -= OnCultureChanged;
                CultureObserver.CultureChanged += OnCultureChanged;

                // Inside a template the target is a shared placeholder; returning the extension
                // itself makes WPF call ProvideValue again for each real element.
                if (provideValueTarget.TargetObject.GetType().FullName == NeverTranslateNS.NeverTranslateClass.NeverTranslate("System.Windows.SharedDp"))
                {
                    _updateAction += _ => { };
                    return this;
                }

                if (provideValueTarget.TargetProperty is DependencyProperty)
                {
                    var targetProperty = provideValueTarget.TargetProperty as DependencyProperty;
                    _targetProperty = targetProperty;
                    // Captures the local copy, so a later ProvideValue that overwrites
                    // _targetObject does not redirect this action.
                    _updateAction += (s => targetObject.SetValue(targetProperty, s));
                }
                else if (provideValueTarget.TargetProperty is MethodInfo methodInfo)
                {
                    // For a MethodInfo target, such as an attached property's static setter, the
                    // method is called with the element and the string.
                    _updateAction += (s => methodInfo.Invoke(targetObject, new object[] { targetObject, s }));
                }
            }

            return Resources.ResourceManager.GetString(ResourceName);
        }

        private void OnCultureChanged(object sender, EventArgs e)
        {
            var result = Resources.ResourceManager.GetString(ResourceName);
            _updateAction?.Invoke(result);
        }
    }
}
