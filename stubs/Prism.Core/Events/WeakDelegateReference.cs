// Stands in for the weak delegate reference that Prism.Core's events keep for each subscriber.
using System;
using System.Reflection;

namespace Prism.Events
{
    /// <summary>
    /// Holds a delegate without keeping its target alive. A static method has no target and is
    /// held as it is.
    /// </summary>
    internal sealed class WeakDelegateReference
    {
        private readonly Delegate _staticDelegate;
        private readonly WeakReference _target;
        private readonly MethodInfo _method;
        private readonly Type _delegateType;

        public WeakDelegateReference(Delegate action)
        {
            if (action.Target == null)
            {
                _staticDelegate = action;
                return;
            }

            _target = new WeakReference(action.Target);
            _method = action.Method;
            _delegateType = action.GetType();
        }

        /// <summary>
        /// Returns null once the target has been collected.
        /// </summary>
        public Delegate GetDelegate()
        {
            if (_staticDelegate != null)
            {
                return _staticDelegate;
            }

            var target = _target.Target;
            return target == null ? null : Delegate.CreateDelegate(_delegateType, target, _method);
        }

        public bool Matches(Delegate action)
        {
            if (action == null)
            {
                return false;
            }

            if (_staticDelegate != null)
            {
                return _staticDelegate.Equals(action);
            }

            return ReferenceEquals(_target.Target, action.Target) && _method.Equals(action.Method);
        }
    }
}
