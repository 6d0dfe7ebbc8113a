/*
 * Backs the SCORM options dialog: it offers the four SCORM versions, holds the SCORMData being
 * edited, and shows the project's duration and whether it has quizzes. The constructor fixes the
 * version list and the button texts. Initialize must run after ScormData is filled in and before
 * display, because it swaps the selected version for the matching list item and reads the project
 * state.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using InteropDependencies.Project;
using NeverTranslateNS;
using WPFCommonFiles.ProjectEditRate;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Exporter.SCORM
{
    public class SCORMOptionsDialogViewModel : ReusableDialogViewModel
    {
        private readonly IProjectInfoGate _projectInfoGate;
        private readonly IProjectRatesProvider _projectRatesProvider;
        private string _duration;
        private bool _hasQuizzes;

        /// <summary>
        /// Settable so a caller can supply existing settings; Initialize then aligns their version
        /// with VersionCollection.
        /// </summary>
        public SCORMData ScormData { get; set; } = new SCORMData();

        public SCORMOptionsDialogViewModel(IProjectInfoGate projectInfoGate,
            IProjectRatesProvider projectRatesProvider)
        {
            _projectInfoGate = projectInfoGate ?? throw new ArgumentNullException(nameof(projectInfoGate));
            _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));

            EnablePrimaryButtonAsDefault = false;
            HeaderText = Resources.IDS_Scorm_Dialog_Header;
            PrimaryButtonText = Resources.IDS_OK;
            SecondaryButtonText = Resources.IDS_Cancel;

            VersionCollection = new ObservableCollection<SCORMVersionItem>
            {
                new SCORMVersionItem
                {
                    Version = InteropDependencies.Production.SCORMVersion.OnePointTwo,
                },
                new SCORMVersionItem
                {
                    Version = InteropDependencies.Production.SCORMVersion.SecondEdition,
                },
                new SCORMVersionItem
                {
                    Version = InteropDependencies.Production.SCORMVersion.ThirdEdition,
                },
                new SCORMVersionItem
                {
                    Version = InteropDependencies.Production.SCORMVersion.FourthEdition,
                },
            };

            // Set this so that when we do ScormData.SelectedVersion.Version, The collection has already been initialized.
            ScormData.SelectedVersion = VersionCollection[1];
        }

        public void Initialize()
        {
            // SCORMVersionItem does not override Equals, so the version selector only recognizes
            // the selection if it is the same instance as a list item. First throws
            // InvalidOperationException if the stored version is not among the four.
            ScormData.SelectedVersion = VersionCollection.First(v => v.Version == ScormData.SelectedVersion.Version);

            // Dividing the timeline end by the edit rate gives seconds, computed in double because
            // of the cast. For example, 5400 at an edit rate of 30 is 180 seconds, shown as
            // 00:03:00.
            var timelineDuration = TimeSpan.FromSeconds((double)_projectInfoGate.GetTimelineEndTimeNotIncludingHiddenAndMutedTracks() /
                                                        _projectRatesProvider.EditRate);
            // Wrapping the ticks in a DateTime lets a time-of-day format render the hours, minutes
            // and seconds.
            var date = new DateTime(timelineDuration.Ticks);
            Duration = date.ToString(NeverTranslateClass.NeverTranslate("HH:mm:ss"), CultureInfo.CurrentUICulture);

            HasQuizzes = _projectInfoGate.HasQuizzes();
        }

        public ObservableCollection<SCORMVersionItem> VersionCollection { get; }

        public string Duration
        {
            get => _duration;
            set { SetProperty(ref _duration, value); }
        }

        public string DurationFormat =>
            NeverTranslateClass.NeverTranslate("hh:mm:ss");

        public bool HasQuizzes
        {
            get => _hasQuizzes;
            set { SetProperty(ref _hasQuizzes, value); }
        }
    }
}
