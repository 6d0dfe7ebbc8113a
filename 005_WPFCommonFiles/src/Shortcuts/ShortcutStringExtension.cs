/*
 * Provides a XAML markup extension that turns a shortcut command ID into its display string and
 * keeps the elements it is applied to updated when the shortcut provider reports a change.
 * ProvideValue records each target object and its property, and the weakly subscribed
 * ShortcutsChanged handler writes the fresh string to every recorded target. A static weak table
 * keeps each extension alive as long as its targets.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Markup;
using NeverTranslateNS;
using WPFSharedFiles.Shortcuts;

namespace WPFCommonFiles.Shortcuts
{
    [MarkupExtensionReturnType(typeof(string))]
    public class ShortcutStringExtension : MarkupExtension
    {
        private readonly IShortcutProvider _shortcutProvider;
        private readonly ShortcutCommandID _shortcutID;


        /// <summary>
        /// Takes the provider from ShortcutProviderAccess, so XAML needs to pass only the command
        /// ID.
        /// </summary>
        public ShortcutStringExtension(ShortcutCommandID shortcutID) : this(ShortcutProviderAccess.ShortcutProvider, shortcutID)
        {
        }

        /// <summary>
        /// Targets accumulate across ProvideValue calls, while _targetProperty keeps only the
        /// property from the most recent call, and every target is updated through that property.
        /// </summary>
        private List<DependencyObject> _targetObjects = new List<DependencyObject>();

        // Lets each target keep its extensions alive for as long as the target itself lives.
        private static readonly ConditionalWeakTable<DependencyObject, List<ShortcutStringExtension>> _extensionsByTarget =
            new ConditionalWeakTable<DependencyObject, List<ShortcutStringExtension>>();
        private DependencyProperty _targetProperty = null;

        public ShortcutStringExtension(IShortcutProvider shortcutProvider, ShortcutCommandID shortcutID)
        {
            if (shortcutProvider == null)
            {
                throw new ArgumentNullException("shortcutProvider");
            }

            _shortcutProvider = shortcutProvider;

            // The weak subscription keeps the provider from holding this extension alive; the
            // strong reference comes from _extensionsByTarget through each target.
            WeakEventManager<IShortcutProvider, EventArgs>.AddHandler(
                shortcutProvider,
                "ShortcutsChanged",
                ShortcutProvider_ShortcutsChanged);

            _shortcutID = shortcutID;
        }

        private void ShortcutProvider_ShortcutsChanged(object sender, EventArgs e)
        {
            string newVal = GetShortcutString();
            foreach (DependencyObject targetObj in _targetObjects)
            {
                targetObj.SetValue(_targetProperty, newVal);
            }
        }

        private string GetShortcutString()
        {
            var shortcutViewModel = _shortcutProvider.GetShortcutViewModelByID(_shortcutID);
            // An ID with no registered shortcut yields an empty string rather than null.
            if (shortcutViewModel != null)
            {
                return shortcutViewModel.DisplayString;
            }

            return string.Empty;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var provideValueTarget = (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));
            if (provideValueTarget != null)
            {
                object targetObject = provideValueTarget.TargetObject;
                if (targetObject != null)
                {
                    // Inside templates and styles the target is a shared placeholder, so returning
                    // the extension itself defers evaluation until the template is applied to a
                    // real element.
                    if (targetObject.GetType().FullName == NeverTranslateClass.NeverTranslate("System.Windows.SharedDp"))
                    {
                        return this;
                    }

                    // The target must be a DependencyObject and the target property a
                    // DependencyProperty, or these casts throw.
                    _targetObjects.Add((DependencyObject)targetObject);
                    _extensionsByTarget.GetOrCreateValue((DependencyObject)targetObject).Add(this);
                    _targetProperty = (DependencyProperty)provideValueTarget.TargetProperty;
                }
            }

            // Without a target service the string is still returned, but nothing is tracked for
            // later updates.
            return GetShortcutString();
        }
    }
}
