/*
 * A binding that converts values with the current culture unless a culture is set explicitly.
 */
using System.Globalization;
using System.Windows.Data;

namespace WPFCamtasia.Library
{
    public class CultureAwareBinding : Binding
    {
        public CultureAwareBinding()
        {
            ConverterCulture = CultureInfo.CurrentCulture;
        }
    }
}
