/*
 * Rewrites the attached TextBox's text through EffectHelper.FixUpHotspotURL when focus leaves it,
 * then pushes the result to the bound source.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;
using WPFCommonFiles.Helpers;

namespace WPFPropertiesPanel.AttachedBehaviors
{
    public class AddProtocolTextBoxValueOnFocusLostBehavior : Behavior<TextBox>
    {
        #region Attachment Logics

        protected override void OnAttached()
        {
            AssociatedObject.LostFocus += OnLostFocus;
            // Both events share one handler, so a single focus change can run it twice.
            AssociatedObject.LostKeyboardFocus += OnLostFocus;
        }

        #endregion

        #region Event Handling

        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            var text = AssociatedObject.Text;
            EffectHelper.FixUpHotspotURL(ref text);
            AssociatedObject.Text = text;
            // Text must be bound, or GetBindingExpression returns null.
            AssociatedObject.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }

        #endregion
    }
}
