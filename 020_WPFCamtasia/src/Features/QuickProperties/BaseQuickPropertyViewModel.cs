/*
 * Common base for quick-property view models: each carries an index and a label, and pushes edits
 * back through a callback that receives that index. While the protected _isUIUpdating flag is
 * true, properties still change and notify, but the callback is skipped.
 */
using System.Runtime.CompilerServices;
using WPFCamtasia.Extensibility.Contexts;

namespace WPFCamtasia.Features.QuickProperties
{
    using WPFCommonViewModel.ViewModel;

    public abstract class BaseQuickPropertyViewModel : ViewModelBase
    {
        private string _label;
        protected bool _isUIUpdating = false;

        public abstract void CopyProperties(BaseQuickPropertyViewModel baseViewModel);

        public BaseQuickPropertyViewModel(int index, string label)
        {
            Index = index;
            _label = label;
        }

        public string Label
        {
            get
            {
                return _label;
            }
            private set
            {
                SetProperty(ref _label, value);
            }
        }

        protected int Index { get; private set; }

        /// <summary>
        /// The callback runs only when SetProperty reports a change, so assigning the same value
        /// calls nothing. propertyName defaults to the calling property's name.
        /// </summary>
        protected void UpdateProperty<T>(ref T property, T value, System.Action<int, T> changeProperty, [CallerMemberName] string propertyName = null)
        {
            if (SetProperty(ref property, value, propertyName))
            {
                if (_isUIUpdating)
                {
                    return;
                }

                changeProperty(Index, value);
            }
        }

        /// <summary>
        /// Label has a private setter, so after construction this copy is the only way it changes.
        /// </summary>
        protected void CopyBaseProperties(BaseQuickPropertyViewModel baseViewModel)
        {
            Index = baseViewModel.Index;
            Label = baseViewModel.Label;
        }

        public virtual void ThumbnailLoaded(InteropDependencies.Thumbnail.ThumbnailLoadedEventArgs args) { }

        public virtual void PerformUpdates() { }
    }
}
