/*
 * A Binding whose converter culture is fixed to the current culture when the binding object is
 * created.
 */
using System.Globalization;
using System.Windows.Data;
namespace WPFCommonFiles.Localization
{
    public class CultureAwareBinding : Binding
    {
        public CultureAwareBinding()
            : base()
        {
            ConverterCulture = CultureInfo.CurrentCulture;
        }
    }
}
