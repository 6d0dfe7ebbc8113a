/*
 * Edits the default edit rate kept by the app context's edit-rate view model. The constructor
 * selects the collection entry whose EditRate exactly equals the current default, and First throws
 * if none does. UpdateProjectEditRate writes the chosen rate back only when it differs, so
 * confirming an unchanged choice leaves DefaultEditRate untouched.
 */
using System.Linq;
using WPFCommonFiles.Extensibility.Contexts;

namespace WPFCommonFiles.Features.HighFrameRate
{
    public class ProjectDefaultEditRateModifierViewModel : ProjectEditRateModifierViewModelBase
    {
        public ProjectDefaultEditRateModifierViewModel(IProjectEditRateAppContext projectEditRateAppContext) 
            : base(projectEditRateAppContext)
        {
            ProjectEditRateChoice = ProjectEditRateCollection.First(x => x.EditRate == ProjectEditRateAppContext.ProjectEditRateViewModel.DefaultEditRate);
        }

        private WPFCommonFiles.ProjectEditRate.ProjectEditRateChoice _projectEditRateChoice;
        public WPFCommonFiles.ProjectEditRate.ProjectEditRateChoice ProjectEditRateChoice
        {
            get { return _projectEditRateChoice; }
            set { SetProperty(ref _projectEditRateChoice, value); }
        }

        public override void UpdateProjectEditRate()
        {
            if (ProjectEditRateChoice.EditRate == ProjectEditRateAppContext.ProjectEditRateViewModel.DefaultEditRate)
            {
                return;
            }

            ProjectEditRateAppContext.ProjectEditRateViewModel.DefaultEditRate = ProjectEditRateChoice.EditRate;
        }
    }
}
