/*
 * Groups a header with a list of message strings and exposes HasMessages for binding. The
 * constructor subscribes to the collection it exposes, so any add, remove or clear re-announces
 * HasMessages.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.ViewModel
{
    public class MessageBlock : ViewModelBase
    {
        private string _header;
#pragma warning disable CA2227
        public ObservableCollection<string> Messages { get; } = new ObservableCollection<string>();
#pragma warning restore CA2227

        public MessageBlock()
        {
            // This replaces the initializer's collection before subscribing, so the handler is
            // attached to the instance that Messages returns.
            Messages = new ObservableCollection<string>();
            Messages.CollectionChanged += Messages_CollectionChanged;
        }

        public string Header
        {
            get => _header;
            set => SetProperty(ref _header, value);
        }

        public bool HasMessages
        {
            // Computed on each read from the collection, so HasMessages has no field that could
            // drift out of step with it.
            get { return Messages.Any(); }
        }

        private void Messages_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(nameof(HasMessages));
        }
    }
}
