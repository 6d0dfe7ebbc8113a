// Stand-in plumbing for the native engine: the engine's interfaces are wide (the editor interop alone
// has some two hundred members), and the stand-in answers only what the editor's jobs call. A proxy of
// the interface hands each call to the method of the same name and parameters on a plain engine
// object; subscriptions to the engine's events are kept, and raised only where the stand-in reports
// something (Raise); any other call is refused.
using System;
using System.Linq;
using System.Reflection;

namespace Editor
{
    public class GateProxy : DispatchProxy
    {
        private object _target;
        private readonly System.Collections.Generic.Dictionary<string, Delegate> _handlers = new System.Collections.Generic.Dictionary<string, Delegate>();

        /// <summary>
        /// Raises the event of the given name on the proxy's subscribers.
        /// </summary>
        public static void Raise(object proxy, string eventName, EventArgs e)
        {
            if (((GateProxy)proxy)._handlers.TryGetValue(eventName, out var handler))
            {
                handler?.DynamicInvoke(proxy, e);
            }
        }

        public static T Create<T>(object target) where T : class
        {
            var proxy = Create<T, GateProxy>();
            ((GateProxy)(object)proxy)._target = target;
            return proxy;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            var parameterTypes = targetMethod.GetParameters().Select(p => p.ParameterType).ToArray();
            var method = _target.GetType().GetMethod(targetMethod.Name, parameterTypes);
            if (method != null)
            {
                try
                {
                    return method.Invoke(_target, args);
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException;
                }
            }

            if (targetMethod.IsSpecialName && (targetMethod.Name.StartsWith("add_") || targetMethod.Name.StartsWith("remove_")))
            {
                var eventName = targetMethod.Name.Substring(targetMethod.Name.IndexOf('_') + 1);
                _handlers.TryGetValue(eventName, out var handler);
                _handlers[eventName] = targetMethod.Name.StartsWith("add_") ? Delegate.Combine(handler, (Delegate)args[0]) : Delegate.Remove(handler, (Delegate)args[0]);
                return null;
            }

            throw new NotSupportedException("The engine stand-in does not do " + targetMethod.DeclaringType.Name + "." + targetMethod.Name);
        }
    }
}
