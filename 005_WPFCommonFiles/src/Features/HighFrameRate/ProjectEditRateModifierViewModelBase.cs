/*
 * Shared base for the edit-rate view models. It rejects a null app context and reads the rate
 * collection through that context on every access rather than caching it. UpdateProjectEditRate
 * has an empty body here, which the preferences view model keeps, so updating that view model does
 * nothing.
 */
using System;
using System.Collections.ObjectModel;
using WPFCommonFiles.Extensibility.Contexts;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.Features.HighFrameRate
{
    public class ProjectEditRateModifierViewModelBase : ViewModelBase
    {
        public ProjectEditRateModifierViewModelBase(IProjectEditRateAppContext projectEditRateAppContext)
        {
            if (projectEditRateAppContext == null)
            {
                throw new ArgumentNullException(nameof(projectEditRateAppContext));
            }

            ProjectEditRateAppContext = projectEditRateAppContext;
        }

        protected IProjectEditRateAppContext ProjectEditRateAppContext { get; }

        public ObservableCollection<WPFCommonFiles.ProjectEditRate.ProjectEditRateChoice> ProjectEditRateCollection => ProjectEditRateAppContext.ProjectEditRateViewModel.ProjectEditRateCollection;

        public virtual void UpdateProjectEditRate()
        {
        }
    }
}
