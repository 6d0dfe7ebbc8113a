/*
 * Base class for the export settings data classes. It adds a reflection-based copy of writable
 * public properties, plus validity hooks that by default report valid and change nothing.
 */
using NeverTranslateNS;
using Prism.Mvvm;
using System.Reflection;

namespace WPFCommonFiles.Exporter
{
    public class ExporterSettingsData : BindableBase
    {
        /// <summary>
        /// The type argument decides which properties are copied; both objects must be instances of
        /// it, or the reflection calls throw.
        /// </summary>
        public static void CopyProperties(System.Type type, ExporterSettingsData destination, ExporterSettingsData source)
        {
            var properties = type.GetProperties();
            foreach (var prop in properties)
            {
                if (prop.CanWrite)
                {
                    // Values are assigned as they are, so properties of reference type end up
                    // shared between source and destination.
                    prop.SetValue(destination, prop.GetValue(source));
                }
            }
        }

        public virtual bool IsValid()
        {
            return true;
        }

        public virtual void FixWithDefaultValueIfInvalid()
        {
            var missingImplementationMessage = GetType()?.ToString() + NeverTranslateClass.NeverTranslate(": IsValid() and FixWithDefaultValue() should be overwritten together");
        }
    }
}
