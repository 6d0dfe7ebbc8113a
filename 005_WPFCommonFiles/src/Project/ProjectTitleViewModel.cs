/*
 * Holds the project file name and its modified and recovery flags, and derives from them the title
 * text shown to the user. Setting the name or the modified flag also raises a change for
 * DisplayProjectFileName, so bindings to the derived text refresh.
 */
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Project
{
    public class ProjectTitleViewModel : ViewModelBase
    {
        private string _projectFileName;
        public string ProjectFileName
        {
            get { return _projectFileName; }
            set
            {
                // The derived name is announced only when SetProperty reports a change, so
                // assigning the same value raises nothing.
                if (SetProperty(ref _projectFileName, value))
                {
                    OnPropertyChanged("DisplayProjectFileName");
                }
            }
        }

        private bool _isRecoveryFile;
        public bool IsRecoveryFile
        {
            get { return _isRecoveryFile; }
            set { SetProperty(ref _isRecoveryFile, value); }
        }

        private bool _projectModified;
        public bool ProjectModified
        {
            get { return _projectModified; }
            set
            {
                if (SetProperty(ref _projectModified, value))
                {
                    OnPropertyChanged("DisplayProjectFileName");
                }
            }
        }

        public string DisplayProjectFileName
        {
            get
            {
                // For example, the name Demo with ProjectModified true gives Demo followed by the
                // modified mark. A blank or null name falls back to the untitled-project text
                // before the mark is added.
                var displayName = ProjectFileName;
                if (string.IsNullOrWhiteSpace(displayName))
                    displayName = Resources.IDS_Untitled_Project;

                if (ProjectModified || IsRecoveryFile)
                {
                    displayName += Resources.IDS_ModifiedMark;
                }

                return displayName;
            }
        }
    }
}
