/*
 * WPF trigger action that copies the ToString text of ClipboardObject to the clipboard when its
 * trigger fires. ClipboardObject is a dependency property, so XAML can bind the value to copy.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Xaml.Behaviors;
using System.Windows;

namespace IdentityIntegration.UI
{
    [ExcludeFromCodeCoverage]
	public class CopyToClipboardAction : TriggerAction<DependencyObject>
	{
        public static readonly DependencyProperty ClipboardObjectProperty = DependencyProperty.Register("ClipboardObject", typeof(object), typeof(CopyToClipboardAction));

        public object ClipboardObject
        {
            get { return GetValue(ClipboardObjectProperty); }
            set { SetValue(ClipboardObjectProperty, value); }
        }

        protected override void Invoke(object parameter)
        {
            Clipboard.SetText(ClipboardObject?.ToString());
        }
    }
}
