// Stand-in for the WiX v3 bootstrapper core: one kind of engine variables.
using System.Collections.Generic;

namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// The engine variables of one type, by name; reading one that is not set throws.
    /// </summary>
    public class Variables<T>
    {
        private readonly Dictionary<string, T> _values = new Dictionary<string, T>();

        public T this[string name]
        {
            get
            {
                lock (_values)
                {
                    if (!_values.TryGetValue(name, out var value))
                    {
                        throw new KeyNotFoundException($"Variable '{name}' is not set.");
                    }

                    return value;
                }
            }
            set
            {
                lock (_values)
                {
                    _values[name] = value;
                }
            }
        }

        public bool Contains(string name)
        {
            lock (_values)
            {
                return _values.ContainsKey(name);
            }
        }
    }
}
