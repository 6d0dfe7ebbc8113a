/*
 * Tracks the progress of a project load for the loading window. Loader events feed percentages
 * into Progress, and ProgressComplete fires when progress reaches ProgressMaximum or when the load
 * error reaction is Cancel.
 */
using System;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;
using ProjectLoadingErrorReactionType = InteropDependencies.Project.ProjectLoadingErrorReactionType;

namespace WPFCamtasia.ViewModel
{
    public class ProjectLoadProgressViewModel : ViewModelBase
    {
        public int ProgressMaximum { get; } = 100;

        public int Progress { get; private set; }

        private string _fileName;
        public string FileName
        {
            get => _fileName;
            set
            {
                if (SetProperty(ref _fileName, value))
                {
                    OnPropertyChanged(nameof(LoadingText));
                }
            }
        }

        /// <summary>
        /// Recomputed on each read; the FileName setter raises the change notification for it.
        /// </summary>
        public string LoadingText => string.Format(Resources.IDS_Loading, FileName);

        public event EventHandler ProgressComplete;
        protected virtual void OnProgressComplete(object sender, EventArgs e)
        {
            ProgressComplete?.Invoke(sender, e);
        }

        public void OnProjectLoadProgressChanged(object sender, ProjectLoadProgressEventArgs e)
        {
            SetProgress(e.Progress);
        }

        public void OnProjectLoadErrorReaction(object sender, ProjectLoadErrorReactionEventArgs e)
        {
            if (e.ErrorReactionType == ProjectLoadingErrorReactionType.Cancel)
            {
                OnProgressComplete(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Progress has a private setter with no notification of its own, so the change is
        /// announced here. The completion check runs on every call: 99 does nothing, 100 or more
        /// raises ProgressComplete, and a second report at 100 raises it again.
        /// </summary>
        private void SetProgress(int value)
        {
            Progress = value;
            OnPropertyChanged("Progress");

            if (value >= ProgressMaximum)
            {
                OnProgressComplete(this, EventArgs.Empty);
            }
        }
    }
}
