using System.Collections.ObjectModel;
using System.Windows.Documents;

namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// Small enhancement to the ObservableCollection class so that we can
    /// create one directly from XAML
    /// </summary>
    public class InlineObservableCollection : ObservableCollection<Inline>
    {
    }
}
