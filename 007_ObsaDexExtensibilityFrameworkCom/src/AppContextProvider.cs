using System;
using System.Collections.Generic;

namespace ObsaDex.ExtensibilityFramework.Composition
{
    /// <summary>
    /// Keeps one context per interface; a later Add under the same interface replaces the earlier one.
    /// </summary>
    public class AppContextProvider : IWritableAppContextProvider
    {
        private readonly Dictionary<Type, object> _contexts = new Dictionary<Type, object>();

        public void Add<T>(T context) where T : IAppContext
        {
            _contexts[typeof(T)] = context;
        }

        public T GetContext<T>()
        {
            return _contexts.TryGetValue(typeof(T), out var context) ? (T)context : default;
        }
    }
}
