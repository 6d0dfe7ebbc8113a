// Stands in for Prism.Services.Dialogs.DialogParameters of the Prism.Wpf package.
using System.Collections;
using System.Collections.Generic;

namespace Prism.Services.Dialogs
{
    /// <summary>
    /// Dialog parameters filled with a collection initializer.
    /// </summary>
    public class DialogParameters : IDialogParameters, IEnumerable<KeyValuePair<string, object>>
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public void Add(string key, object value)
        {
            _values.Add(key, value);
        }

        public T GetValue<T>(string key)
        {
            // Plain cast; Prism converts stored values to T, so mismatched types throw here.
            return _values.TryGetValue(key, out var value) ? (T)value : default;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return _values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
