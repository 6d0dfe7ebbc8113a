/*
 * Collects the action buttons for a welcome window as view models. AddAction builds one entry and
 * inserts it at a clamped position. AddFeatureSwitchedActionModules asks the feature provider for
 * every welcome-window action button module and adds each one through AddAction, using the
 * module's tab index as the insert position. The parameterless constructor uses the shared feature
 * provider instance.
 */
using System.Collections.ObjectModel;
using System.Linq;
using ObsaDex.ExtensibilityFramework.Composition;
using WPFCamtasia.Features.ShotList;
using WPFCamtasia.ViewModel;
using WPFCommonFiles.Extensibility;
using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.Helpers
{
    public class WelcomeWindowActionsBuilder : ViewModelBase
    {
        public ObservableCollection<WelcomeWindowActionViewModel> ActionViewModels { get; } =
            new ObservableCollection<WelcomeWindowActionViewModel>();

        protected readonly IFeatureProvider _featureProvider;

        public WelcomeWindowActionsBuilder() : this(FeatureProvider.Instance)
        {
        }

        public WelcomeWindowActionsBuilder(IFeatureProvider featureProvider)
        {
            _featureProvider = featureProvider;
        }

        /// <summary>
        /// insertIndex defaults to -1, which appends; automationId defaults to an empty string.
        /// </summary>
        public void AddAction(ICommand command, string accessText, string glyphName, string automationId = "", bool isPrimaryElement = false, int insertIndex = -1)
        {
            insertIndex = getCorrectInsertIndex(insertIndex);
            ActionViewModels.Insert(insertIndex, new WelcomeWindowActionViewModel
            {
                Command = command,
                AccessText = accessText,
                AutomationId = automationId,
                IsPrimaryElement = isPrimaryElement,
                GlyphName = glyphName
            });
        }

        /// <summary>
        /// Out-of-range indexes mean append: with 3 entries, -1, 3 or 7 all become 3, while 1
        /// inserts before the second entry.
        /// </summary>
        private int getCorrectInsertIndex(int index)
        {
            if (index < 0 || index >= ActionViewModels.Count) index = ActionViewModels.Count;
            return index;
        }

        public void AddFeatureSwitchedActionModules()
        {
            var actionButtonModules = _featureProvider.GetModules<IWelcomeWindowActionButtonModule>();
            // A null or empty module sequence leaves the collection unchanged.
            if (actionButtonModules == null || !actionButtonModules.Any())
                return;

            // Modules are inserted in the order they are returned, and each tab index is clamped
            // against the current count. For example, on an empty list, tab indexes 5 and then 0
            // both resolve to position 0, which leaves the second module first.
            foreach (var module in actionButtonModules)
                AddAction(
                    module.Command,
                    module.Label,
                    module.GlyphName,
                    module.AutomationId,
                    module.IsPrimaryElement,
                    module.TabIndex
                );
        }
    }
}
