using InteropDependencies.QuickProperties;
using InteropDependencies.Thumbnail;
using System;
using System.Runtime.CompilerServices;
using WPFCommonFiles.Analytics;
using WPFCommonViewModel.ViewModel;
using WPFSharedFiles.Paths;
using SharedManagedTypes;

namespace WPFPropertiesPanel.QuickProperties
{
    /// <summary>
    /// The base class of quick property view models, defining some common properties
    /// and functions.
    /// </summary>
    /// <seealso cref="WPFCommonViewModel.ViewModel.ViewModelBase" />
    public abstract class BaseQuickPropertyViewModel : ViewModelBase
    {
        private string _label;
        /// <summary>
        /// While this is true, property sets update only the view model. The change actions are not
        /// pushed back to the editing side.
        /// </summary>
        private bool _isUIUpdating = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseQuickPropertyViewModel"/> class.
        /// </summary>
        /// <param name="index">The index of the quick property view model in the quick properties view model.</param>
        /// <param name="label">The label of this view model.</param>
        /// <exception cref="ArgumentNullException">editingAnalyticsEventTrackerTracker</exception>
        /// <exception cref="ArgumentNullException">pathHelper</exception>
        protected BaseQuickPropertyViewModel(
            int index,
            string label,
            IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker,
            IPathHelper pathHelper)
        {
            Index = index;
            _label = label;

            EditingAnalyticsEventTracker =
                editingAnalyticsEventTrackerTracker
                ?? throw new ArgumentNullException(nameof(editingAnalyticsEventTrackerTracker));

            PathHelper =
                pathHelper
                ?? throw new ArgumentNullException(nameof(pathHelper));
        }

        /// <summary>
        /// An event tracker that we will use for tracking all actions done by the user
        /// that cause changes and editing.
        /// </summary>
        protected IEditingAnalyticsEventTracker EditingAnalyticsEventTracker { get; }

        /// <summary>
        /// Gets the path helper.
        /// </summary>
        public IPathHelper PathHelper { get; }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        public string Label
        {
            get { return _label; }
            private set { SetProperty(ref _label, value); }
        }

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        public int Index { get; private set; }

        /// <summary>
        /// When only the attributes change, updates the property and calls the change property action.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="property">The current value of the property.</param>
        /// <param name="value">The new value of the property that we are attempting to set.</param>
        /// <param name="changeProperty">The action that defines what to do if the value changed.</param>
        /// <param name="propertyName">Name of the property.</param>
        protected void UpdateProperty<T>(ref T property, T value, Action<int, T> changeProperty, [CallerMemberName] string propertyName = null)
        {
            // The change action runs only when the value really changed. Setting an equal value
            // does nothing.
            if (SetProperty(ref property, value, propertyName))
            {
                // A change made while copying from another view model is reflecting existing
                // state, so it is not sent out again.
                if (_isUIUpdating)
                {
                    return;
                }

                // The Index is passed so that the receiver knows which quick property in the list
                // the change belongs to.
                changeProperty.Invoke(Index, value);
            }
        }

        /// <summary>
        /// Change the base properties of Quick Properties.
        /// </summary>
        /// <param name="baseViewModel">The base VM.</param>
        protected void CopyBaseProperties(BaseQuickPropertyViewModel baseViewModel)
        {
            // Index is copied first so that later change actions are addressed to the copied slot.
            Index = baseViewModel.Index;
            Label = baseViewModel.Label;
        }

        /// <summary>
        /// Change the base properties of Quick Properties.
        /// </summary>
        /// <param name="copyProperties">The copyProperties action.</param>
        protected void CopyPropertiesWithUIUpdating(Action copyProperties)
        {
            // The flag is restored after the action runs, so a nested copy leaves _isUIUpdating as
            // it found it.
            ValueRestorer.CallAction(ref _isUIUpdating, () =>
            {
                _isUIUpdating = true;
                copyProperties.Invoke();
            });
        }

        /// <summary>
        /// Called when a thumbnail has loaded.
        /// </summary>
        public virtual void ThumbnailLoaded(ThumbnailLoadedEventArgs args) { }

        /// <summary>
        /// Tells this VM to perform any updates needed (such as telling C++ about a change it cannot perform itself).
        /// </summary>
        public virtual void PerformUpdates() { }

        /// <summary>
        /// Copies the properties from a given View Model.
        /// </summary>
        /// <param name="vm">The View Model.</param>
        public abstract void CopyProperties(BaseQuickPropertyViewModel vm);
    }
}
