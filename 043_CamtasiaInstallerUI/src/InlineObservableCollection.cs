/*
 * Observable list of text inlines under a non-generic type name, adding no members.
 */
using System.Collections.ObjectModel;
using System.Windows.Documents;

namespace CamtasiaInstallerUI
{
    public class InlineObservableCollection : ObservableCollection<Inline>
    {}
}
