/*
 * Represents one selectable item in a package content group, with a fixed title and id. Every
 * write to its selection flag is reported to the owner through the callback, which must not be
 * null.
 */
using System;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.Packaging
{
    public class PackageContentData : ViewModelBase
    {
        private bool _isSelectedForPackaging;
        private readonly Action _isSelectedChangedCallback;

        public PackageContentData(string title, Guid id, Action isSelectedChangedCallback)
        {
            Title = title;
            Id = id;
            _isSelectedChangedCallback = isSelectedChangedCallback ?? throw new ArgumentNullException(nameof(isSelectedChangedCallback));
        }

        public bool IsSelectedForPackaging
        {
            get => _isSelectedForPackaging;
            set
            {
                // The callback runs after the field is updated, even when the value did not
                // change, so the owner recounts on every write.
                SetProperty(ref _isSelectedForPackaging, value);
                _isSelectedChangedCallback();
            }
        }

        public string Title { get; }

        public Guid Id { get; }
    }
}
