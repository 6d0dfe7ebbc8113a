/*
 * Exposes a project-load progress value and a loading caption for binding, fed by project-load
 * progress and error-reaction events. Progress is raised whenever a progress update reaches
 * ProgressMaximum, or when the load error reaction is an Escape press. Changing FileName also
 * notifies LoadingText, because that caption is built from FileName.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using InteropDependencies.Project;
using WPFCommonFiles;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;

namespace WPFCamtasia.Project
{
    public class ProjectLoadProgressViewModel : ViewModelBase
    {
        public int Progress { get; private set; }
        public int ProgressMaximum { get; } = 100;

        private string _fileName;

        public string FileName
        {
            get { return _fileName; }
            set
            {
                // LoadingText is computed from FileName and has no backing field, so its change
                // notification has to be raised here for bindings to refresh it.
                if (SetProperty(ref _fileName, value))
                    OnPropertyChanged(nameof(LoadingText));
            }
        }

        public string LoadingText =>
            string.Format(WPFElementsRes.Properties.Resources.IDS_Loading, FileName);

        public event EventHandler ProgressComplete;

        protected virtual void OnProgressComplete(object sender, EventArgs e) =>
            ProgressComplete?.Invoke(sender, e);

        public void OnProjectLoadProgressChanged(object sender, ProjectLoadProgressEventArgs e) =>
            SetProgress(e.Progress);

        public void OnProjectLoadErrorReaction(object sender, ProjectLoadErrorReactionEventArgs e)
        {
            // Any other reaction type leaves ProgressComplete unraised.
            if (e.ErrorReactionType == ProjectLoadingErrorReactionType.EscapePressed)
                OnProgressComplete(this, EventArgs.Empty);
        }

        private void SetProgress(int value)
        {
            Progress = value;
            OnPropertyChanged(nameof(Progress));

            // With the maximum of 100, an update of 100 or more raises ProgressComplete and 99
            // does not. Each such update raises it again.
            if (value >= ProgressMaximum)
                OnProgressComplete(this, EventArgs.Empty);
        }
    }
}
