// Stands in for the attach/detach part that the behaviors, triggers and actions of the Microsoft.Xaml.Behaviors.Wpf package share.
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// Attaches to one element of the type it was made for, calling OnAttached after attaching and
    /// OnDetaching before detaching. Being a Freezable, it inherits the element's DataContext, so
    /// its properties can be bound.
    /// </summary>
    public abstract class AttachedObjectBase : Animatable, IAttachedObject
    {
        private readonly Type _associatedType;
        private DependencyObject _associatedObject;

        internal AttachedObjectBase(Type associatedType)
        {
            _associatedType = associatedType;
        }

        protected DependencyObject AssociatedObject => _associatedObject;

        DependencyObject IAttachedObject.AssociatedObject => _associatedObject;

        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == _associatedObject)
            {
                return;
            }

            if (_associatedObject != null)
            {
                throw new InvalidOperationException($"{GetType().Name} is already attached to another element.");
            }

            if (dependencyObject != null && !_associatedType.IsInstanceOfType(dependencyObject))
            {
                throw new InvalidOperationException($"{GetType().Name} can only be attached to a {_associatedType.Name}.");
            }

            _associatedObject = dependencyObject;
            OnAttachedCore();
        }

        public void Detach()
        {
            OnDetachingCore();
            _associatedObject = null;
        }

        internal virtual void OnAttachedCore()
        {
            OnAttached();
        }

        internal virtual void OnDetachingCore()
        {
            OnDetaching();
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }
}
