/*
 * Provides two test doubles: an in-memory registry and a proxy that logs calls. Each registry Key
 * object is only a path into the shared MemoryRegistry.Keys dictionary, so two Keys with the same
 * path read and write the same values.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SystemInterface.Microsoft.Win32;

namespace UnitTests.Recorder
{
    /// <summary>
    /// An in-memory registry for the recorder's settings: keys by full path, values by name.
    /// </summary>
    internal sealed class MemoryRegistry : IRegistry
    {
        /// <summary>
        /// Key paths ignore case; the inner value dictionaries use the default comparer, so value
        /// names are case-sensitive.
        /// </summary>
        public Dictionary<string, Dictionary<string, object>> Keys { get; } = new Dictionary<string, Dictionary<string, object>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Each access returns a new view; nothing is added to Keys until a value is set or a
        /// subkey is created.
        /// </summary>
        public IRegistryKey ClassesRoot => new Key(this, "HKEY_CLASSES_ROOT");
        public IRegistryKey CurrentUser => new Key(this, "HKEY_CURRENT_USER");
        public IRegistryKey LocalMachine => new Key(this, "HKEY_LOCAL_MACHINE");

        /// <summary>
        /// keyName is taken as the full path, such as "HKEY_CURRENT_USER\\Software\\X", with no
        /// root lookup.
        /// </summary>
        public object GetValue(string keyName, string valueName, object defaultValue) => new Key(this, keyName).GetValue(valueName, defaultValue);

        public void SetValue(string keyName, string valueName, object value) => new Key(this, keyName).SetValue(valueName, value);

        private sealed class Key : IRegistryKey
        {
            private readonly MemoryRegistry _registry;
            private readonly string _path;

            public Key(MemoryRegistry registry, string path)
            {
                _registry = registry;
                _path = path;
            }

            public IRegistryKey CreateSubKey(string subkey)
            {
                // Joins with a backslash, so "HKEY_CURRENT_USER" plus "A\\B" registers only
                // "HKEY_CURRENT_USER\\A\\B"; opening "A" alone afterwards still returns null.
                var key = new Key(_registry, _path + "\\" + subkey);
                if (!_registry.Keys.ContainsKey(key._path))
                {
                    _registry.Keys[key._path] = new Dictionary<string, object>();
                }
                return key;
            }

            public IRegistryKey OpenSubKey(string name) => OpenSubKey(name, false);

            /// <summary>
            /// The writable flag is ignored; an entry that was never created gives null.
            /// </summary>
            public IRegistryKey OpenSubKey(string name, bool writable) => _registry.Keys.ContainsKey(_path + "\\" + name) ? new Key(_registry, _path + "\\" + name) : null;

            public object GetValue(string name) => GetValue(name, null);

            /// <summary>
            /// A missing key and a missing value both return defaultValue.
            /// </summary>
            public object GetValue(string name, object defaultValue) =>
                _registry.Keys.TryGetValue(_path, out var values) && values.TryGetValue(name, out var value) ? value : defaultValue;

            public void SetValue(string name, object value)
            {
                if (!_registry.Keys.TryGetValue(_path, out var values))
                {
                    // The first write creates the key's entry, so setting a value needs no
                    // CreateSubKey beforehand.
                    _registry.Keys[_path] = values = new Dictionary<string, object>();
                }
                values[name] = value;
            }

            public void Dispose()
            {
            }
        }
    }

    /// <summary>
    /// Stands in for an interface in a test: records each call by method name and answers from
    /// <see cref="Answers"/>, or with the return type's default.
    /// </summary>
    public class CallRecorder : DispatchProxy
    {
        /// <summary>
        /// Calls are kept in order, each with the argument array it was made with.
        /// </summary>
        public List<(string Name, object[] Args)> Calls { get; } = new List<(string, object[])>();

        /// <summary>
        /// Answers are matched by method name only, so overloads share one answer.
        /// </summary>
        public Dictionary<string, Func<object[], object>> Answers { get; } = new Dictionary<string, Func<object[], object>>();

        public static (T Proxy, CallRecorder Recorder) Create<T>() where T : class
        {
            // The generated proxy is both a T and a CallRecorder; the cast through object gets at
            // the recording side.
            var proxy = Create<T, CallRecorder>();
            return (proxy, (CallRecorder)(object)proxy);
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            Calls.Add((targetMethod.Name, args));
            if (Answers.TryGetValue(targetMethod.Name, out var answer))
            {
                return answer(args);
            }
            // Unanswered calls give a value type's default, such as 0 for int or false for bool,
            // and null for void or reference types.
            return targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? Activator.CreateInstance(targetMethod.ReturnType) : null;
        }
    }
}
