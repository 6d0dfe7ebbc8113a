/*
 * Passes a TextBox's text by reference through EffectHelper.FixUpHotspotURL when the box loses
 * logical or keyboard focus, writes the result back and pushes it to the bound source.
 */
using System.Windows;
using WPFCommonFiles.Helpers;
using Microsoft.Xaml.Behaviors;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class AddProtocolTextBoxValueOnFocusLostBehavior : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            AssociatedObject.LostFocus += new RoutedEventHandler(OnLostFocus);
            AssociatedObject.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(OnLostFocus);
        }

        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            var text = AssociatedObject.Text;
            EffectHelper.FixUpHotspotURL(ref text);
            AssociatedObject.Text = text;
            // Requires Text to be bound, because GetBindingExpression returns null otherwise and
            // this call would throw.
            AssociatedObject.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }
    }
}
