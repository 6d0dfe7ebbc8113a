/*
 * Gives the nearest MenuItem above this ContentPresenter the bound Command. The ancestor lookup
 * runs once the presenter is loaded, when the visual tree exists, and runs again whenever Command
 * changes so the MenuItem gets the new value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Microsoft.Xaml.Behaviors;

using WPFCommonControls.ExtensionMethods;

namespace WPFCamtasia.AttachedBehaviors
{
    public class ContentPresenterMenuItemCommandBehavior : Behavior<ContentPresenter>
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand),
                typeof(ContentPresenterMenuItemCommandBehavior), new UIPropertyMetadata(null, OnCommandChanged));

        /// <summary>
        /// The associated ContentPresenter, kept as a FrameworkElement for the Loaded hook and the
        /// ancestor lookup.
        /// </summary>
        private FrameworkElement _attachedElement;

        protected override void OnAttached()
        {
            _attachedElement = this.AssociatedObject;
            _attachedElement.Loaded += _attachedElement_Loaded;
        }

        private void _attachedElement_Loaded(object sender, RoutedEventArgs e)
        {
            FindAndSetMenuCommand();
        }

        private void FindAndSetMenuCommand()
        {
            var menuItem = _attachedElement.FindVisualAncestor<MenuItem>();
            // When no MenuItem ancestor is found, nothing is assigned and no error is raised.
            if (menuItem == null) return;
            menuItem.Command = this.Command;
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        private static void OnCommandChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((ContentPresenterMenuItemCommandBehavior)sender).OnCommandChanged();
        }

        /// <summary>
        /// Re-pushes the command so a binding that updates after load still reaches the MenuItem.
        /// </summary>
        private void OnCommandChanged()
        {
            FindAndSetMenuCommand();
        }

    }
}
