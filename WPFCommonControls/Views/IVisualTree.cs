using System;
using System.Collections.Generic;
using System.Windows;

namespace WPFCommonControls.Views
{
    /// <summary>
    /// Searches the visual tree; an interface so that callers can be given another tree walker in
    /// tests.
    /// </summary>
    public interface IVisualTree
    {
        /// <summary>
        /// Returns every descendant of <paramref name="parent"/> of type <typeparamref name="T"/>,
        /// depth first.
        /// </summary>
        IEnumerable<T> FindChildrenInVisualTree<T>(DependencyObject parent) where T : DependencyObject;

        /// <summary>
        /// Returns every descendant of <paramref name="parent"/> of type <typeparamref name="T"/>
        /// for which <paramref name="predicate"/> is true, depth first.
        /// </summary>
        IEnumerable<T> FindChildrenInVisualTree<T>(DependencyObject parent, Func<DependencyObject, bool> predicate) where T : DependencyObject;

        /// <summary>
        /// Returns the nearest visual ancestor of <paramref name="child"/> of type
        /// <typeparamref name="T"/>, or null.
        /// </summary>
        T FindVisualAncestor<T>(DependencyObject child) where T : DependencyObject;
    }
}
