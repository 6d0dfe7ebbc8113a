/*
 * Holds the state the quick-properties tab binds to: selection flags, the section header title,
 * the header, the tooltip and the content created by the tab module, and the collection of
 * per-property view models. UpdateQuickPropertiesModule writes the selection flags and title and
 * rebuilds the collection in place. Visibility follows whether media with quick properties is
 * selected.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.Features.QuickProperties
{
    public class QuickPropertiesViewModel : ViewModelBase
    {
        bool _multipleSelected;
        public bool MultipleSelected
        {
            get => _multipleSelected;
            set => SetProperty(ref _multipleSelected, value, nameof(MultipleSelected));
        }

        bool _mediaWithQuickPropertiesSelected;
        public bool MediaWithQuickPropertiesSelected
        {
            get => _mediaWithQuickPropertiesSelected;
            set
            {
                // Visible has no field of its own, so its change is announced here together with
                // this flag.
                if (SetProperty(ref _mediaWithQuickPropertiesSelected, value, nameof(MediaWithQuickPropertiesSelected)))
                {
                    OnPropertyChanged(nameof(Visible));
                }
            }
        }

        // <summary>
        // This is what we add to the properties panel.
        // </summary>
        object _Header;
        public object Header
        {
            get => _Header;
            set => SetProperty(ref _Header, value, nameof(Header));
        }

        object _TabHeaderToolTip;
        public object TabHeaderToolTip
        {
            get => _TabHeaderToolTip;
            set => SetProperty(ref _TabHeaderToolTip, value, nameof(TabHeaderToolTip));
        }

        object _TabContent;
        public object TabContent
        {
            get => _TabContent;
            set => SetProperty(ref _TabContent, value, nameof(TabContent));
        }

        public bool Visible
        {
            // Mirrors MediaWithQuickPropertiesSelected, which raises the change notification for
            // it.
            get => MediaWithQuickPropertiesSelected; }
        
        string _sectionHeaderTitle;
        public string SectionHeaderTitle
        {
            get => _sectionHeaderTitle;
            set => SetProperty(ref _sectionHeaderTitle, value, nameof(SectionHeaderTitle));
        }

        public ObservableCollection<BaseQuickPropertyViewModel> QuickPropertyViewModels
        {
            get => _quickPropertyViewModels;
            set => SetProperty(ref _quickPropertyViewModels, value, nameof(QuickPropertyViewModels));
        }
        /// <summary>
        /// Starts empty and is edited in place by UpdateQuickPropertiesModule, so bindings keep the
        /// same collection instance.
        /// </summary>
        ObservableCollection<BaseQuickPropertyViewModel> _quickPropertyViewModels=new ObservableCollection<BaseQuickPropertyViewModel>();
    }
}
