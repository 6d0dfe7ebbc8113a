// Stand-in for the Windows Installer session a custom action runs in: properties and log, no installer behind it.
using System.Collections.Generic;
using System.Globalization;

namespace Microsoft.Deployment.WindowsInstaller
{
    /// <summary>
    /// The installer session as a custom action sees it: its properties, where an unset one reads as
    /// an empty string, and its log, kept as lines in <see cref="LogLines"/>.
    /// </summary>
    public class Session
    {
        private readonly Dictionary<string, string> _properties = new Dictionary<string, string>();

        public string this[string property]
        {
            get
            {
                return _properties.TryGetValue(property, out var value) ? value : string.Empty;
            }
            set
            {
                _properties[property] = value ?? string.Empty;
            }
        }

        /// <summary>
        /// The lines written to the installation log, in order.
        /// </summary>
        public IList<string> LogLines { get; } = new List<string>();

        public void Log(string msg)
        {
            LogLines.Add(msg);
        }

        public void Log(string format, params object[] args)
        {
            LogLines.Add(string.Format(CultureInfo.InvariantCulture, format, args));
        }
    }
}
