/*
 * Behavior trigger that fires its actions when an ItemsControl is double-clicked on empty space
 * rather than on an item. On each double-click, the element directly under the mouse is checked
 * against OmittedTypes, by its own type or any visual ancestor's exact type. Every item container
 * is then checked for mouse-over. A match in either check suppresses the actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace WPFCamtasia.MediaBin.Views
{
    public class ItemsControlDoubleClickTrigger : TriggerBase<ItemsControl>
    {
        public IList<Type> OmittedTypes
        {
            get { return (IList<Type>)GetValue(OmittedTypesProperty); }
            set { SetValue(OmittedTypesProperty, value); }
        }

        public ItemsControlDoubleClickTrigger() 
            : base() 
        {
            // Each trigger gets its own list, because a default value in the property metadata
            // would be one list shared by all instances.
            OmittedTypes = new List<Type>();
        }

        protected override void OnAttached()
        {
            base.AssociatedObject.MouseDoubleClick += AssociatedObject_MouseDoubleClick;
            base.OnAttached();
        }

        private static bool IsAncestorOf(DependencyObject obj, Type ancestorType)
        {
            if (obj == null)
                return false;

            var parent = VisualTreeHelper.GetParent(obj);
            if (parent == null)
                return false;

            // Exact type comparison, so subclasses of ancestorType don't match.
            if (parent.GetType() == ancestorType)
                return true;

            return IsAncestorOf(parent, ancestorType);
        }

        void AssociatedObject_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DependencyObject mouseOverElement = (DependencyObject) Mouse.DirectlyOver;
            if ( OmittedTypes.Any( ot => mouseOverElement.GetType() == ot || IsAncestorOf(mouseOverElement, ot) ) )
            {
                return;
            }

            // Any item container under the mouse means the click hit an item, not empty space.
            foreach (var containedItem in base.AssociatedObject.Items)
            {
                var containerElement = (UIElement)base.AssociatedObject.ItemContainerGenerator.ContainerFromItem(containedItem);

                if (containerElement != null && containerElement.IsMouseOver)
                    return;
            }

            InvokeActions(null);
        }

        public static readonly DependencyProperty OmittedTypesProperty =
            DependencyProperty.Register("OmittedTypes", typeof (IList<Type>), typeof (ItemsControlDoubleClickTrigger));
    }
}
