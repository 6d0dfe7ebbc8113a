/*
 * A XAML markup extension that returns a localized resource string and keeps its target updated
 * when the culture changes. ProvideValue records the target, builds an update action that writes a
 * string into it, and subscribes to the culture observer. OnCultureChanged then reads the resource
 * again and runs that action. Dependency properties are set directly and attached-property setter
 * methods are invoked. WPF's shared template placeholder gets a no-op action and receives the
 * extension itself instead of a string.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using CamtasiaInstallerUI.Properties;

namespace CamtasiaInstallerUI.Windows
{
    public class ResxExtension : MarkupExtension
    {
        public string ResourceName { get; }

        public ResxExtension(string resourceName)
        {
            this.ResourceName = resourceName;
        }

        private DependencyObject _targetObject;
        private DependencyProperty _targetProperty;

        private Action<string> _updateAction;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var target = serviceProvider.GetService(typeof(System.Windows.Markup.IProvideValueTarget)) as IProvideValueTarget;
            if (target != null)
            {
                this._targetObject = target.TargetObject as DependencyObject;
                var targetObject = this._targetObject;

                // subscribe for the culture change
                Localization.CultureObserver.CultureChanged -= OnCultureChanged;
                // Unsubscribing first keeps a single subscription per instance even when
                // ProvideValue runs more than once.
                Localization.CultureObserver.CultureChanged += OnCultureChanged;

                if (target.TargetObject.GetType().FullName == NeverTranslateNS.NeverTranslateClass.NeverTranslate("System.Windows.SharedDp"))
                {
                    this._updateAction = _ => { };
                    // Returning the extension defers evaluation, so WPF calls ProvideValue again
                    // for each real templated control.
                    return this;    // return this, not the value, to bind this for all controls using the same shared object
                }

                if (target.TargetProperty is DependencyProperty)
                {
                    var targetProperty = target.TargetProperty as DependencyProperty;
                    this._targetProperty = targetProperty;

                    // The action is appended with +=, so each call on the same instance adds a
                    // setter for the target captured at that call.
                    this._updateAction += s =>
                    {
                        targetObject.SetValue(targetProperty, s);
                    };
                }
                else
                {
                    var mi = target.TargetProperty as System.Reflection.MethodInfo;
                    if (mi != null)
                    {
                        this._updateAction += s =>
                        {
                            // Attached-property setters are static Set methods that take (target,
                            // value), so the target is passed inside the argument array.
                            mi.Invoke(targetObject, new object[] { targetObject, s });
                        };
                    }
                }
            }

            // Also returned when no target service is available; no updates are wired up in that
            // case.
            return Properties.Resources.ResourceManager.GetString(this.ResourceName);
        }

        private void OnCultureChanged(object sender, EventArgs e)
        {

            // translate
            var translatedValue = Properties.Resources.ResourceManager.GetString(this.ResourceName);

            // The action stays null when the target property was neither a dependency property nor
            // a method.
            this._updateAction?.Invoke(translatedValue);
        }
    }
}
