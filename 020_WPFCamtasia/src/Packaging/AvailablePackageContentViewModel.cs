/*
 * Holds the selectable items of one package content group and keeps a three-state "select all"
 * value in step with them. Any add, remove or clear on the collection, and every item's selection
 * callback, runs PackageSelectionChanged, which recounts and sets AllContentSelected. Setting that
 * to true or false in turn writes every item.
 */
using System.Collections.ObjectModel;
using System.Linq;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.Packaging
{
    public class AvailablePackageContentViewModel : ViewModelBase
    {
        public ObservableCollection<PackageContentData> AvailableContent { get; } = new ObservableCollection<PackageContentData>();

        private bool? _allContentSelected = false;

        public AvailablePackageContentViewModel()
        {
            AvailableContent.CollectionChanged += AvailableContent_CollectionChanged;
        }

        private void AvailableContent_CollectionChanged(object sender,
            System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            PackageSelectionChanged();
        }

        public int SelectedContentCount
        {
            get { return AvailableContent.Count(ac => ac.IsSelectedForPackaging); }
        }

        public bool? AllContentSelected
        {
            get { return _allContentSelected; }
            set
            {
                // Null only shows a mixed selection and is never pushed to items. Setting true on
                // three unselected items: the first write recounts to null, the third recounts to
                // true and reruns this loop once, and that pass stops because SetProperty reports
                // no change.
                if (SetProperty(ref _allContentSelected, value) && value != null)
                {
                    foreach (var content in AvailableContent)
                    {
                        content.IsSelectedForPackaging = value.Value;
                    }
                }
            }
        }

        public void PackageSelectionChanged()
        {
            OnPropertyChanged(nameof(SelectedContentCount));

            // On an empty list 0 equals 0, so this branch wins and the group reads as all
            // selected.
            if (SelectedContentCount == AvailableContent.Count)
            {
                AllContentSelected = true;
            }
            else if (SelectedContentCount == 0)
            {
                AllContentSelected = false;
            }
            else
            {
                AllContentSelected = null; //indeterminate
            }
        }
    }
}
