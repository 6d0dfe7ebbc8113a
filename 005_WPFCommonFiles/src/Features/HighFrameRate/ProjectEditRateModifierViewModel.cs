/*
 * Edits the open project's edit rate. The constructor selects the collection entry whose EditRate
 * exactly equals the project's current rate, and First throws if none matches.
 * UpdateProjectEditRate asks the app context to change the rate only when the choice differs, so
 * an unchanged choice causes no change call.
 */
using System.Linq;
using WPFCommonFiles.Extensibility.Contexts;

namespace WPFCommonFiles.Features.HighFrameRate
{
    public class ProjectEditRateModifierViewModel : ProjectEditRateModifierViewModelBase
    {
        public ProjectEditRateModifierViewModel(IProjectEditRateAppContext projectEditRateAppContext)
            : base(projectEditRateAppContext)
        {

            ProjectEditRateChoice = ProjectEditRateCollection.First(x => x.EditRate == ProjectEditRateAppContext.ProjectEditRateViewModel.EditRate);
        }

        private WPFCommonFiles.ProjectEditRate.ProjectEditRateChoice _projectEditRateChoice;
        public WPFCommonFiles.ProjectEditRate.ProjectEditRateChoice ProjectEditRateChoice
        {
            get { return _projectEditRateChoice; }
            set { SetProperty(ref _projectEditRateChoice, value); }
        }

        public override void UpdateProjectEditRate()
        {
            if (ProjectEditRateChoice.EditRate == ProjectEditRateAppContext.ProjectEditRateViewModel.EditRate)
            {
                return;
            }

            ProjectEditRateAppContext.ChangeProjectEditRate(_projectEditRateChoice.EditRate);
        }
    }
}
