/*
 * Holds the SCORM course settings edited in the export dialog as bindable properties, each setter
 * going through SetProperty. IsValid and FixWithDefaultValueIfInvalid share one percentage check,
 * so a caller can test both scores and then reset only the bad ones to their defaults. Equals
 * compares settings by value instead of by reference.
 */
using System;
using Newtonsoft.Json;
using NeverTranslateNS;

namespace WPFCommonFiles.Exporter.SCORM
{
    public class SCORMData : ExporterSettingsData
    {
        private const int DefaultPassingScore = 80;
        private const int DefaultViewingPercentageRequired = 100;

        /// <summary>
        /// Defaults to SecondEdition, which is the same version the options view model selects at
        /// index 1 of its version list.
        /// </summary>
        private SCORMVersionItem _selectedVersion = new SCORMVersionItem { Version = InteropDependencies.Production.SCORMVersion.SecondEdition };
        /// <summary>
        /// Each new instance gets a fresh GUID-based identifier.
        /// </summary>
        private string _identifier = string.Concat(NeverTranslateClass.NeverTranslate("ID-"), Guid.NewGuid());
        private string _courseTitle;
        private string _description;
        private string _language = NeverTranslateClass.NeverTranslate("en");
        private string _lessonTitle;
        private int _viewingPercentageRequired = 100;
        private int _passingScore = 80;

        public SCORMVersionItem SelectedVersion
        {
            get => _selectedVersion;
            set { SetProperty(ref _selectedVersion, value); }
        }

        /// <summary>
        /// Left out of JSON, so a deserialized instance keeps the new identifier from its field
        /// initializer instead of a saved one.
        /// </summary>
        [JsonIgnore]
        public string Identifier
        {
            get => _identifier;
            set { SetProperty(ref _identifier, value); }
        }

        public string CourseTitle
        {
            get => _courseTitle;
            set { SetProperty(ref _courseTitle, value); }
        }

        public string Description
        {
            get => _description;
            set { SetProperty(ref _description, value); }
        }

        public string Language
        {
            get => _language;
            set { SetProperty(ref _language, value); }
        }

        public string LessonTitle
        {
            get => _lessonTitle;
            set { SetProperty(ref _lessonTitle, value); }
        }

        public int ViewingPercentageRequired
        {
            get => _viewingPercentageRequired;
            set { SetProperty(ref _viewingPercentageRequired, value); }
        }

        public int PassingScore
        {
            get => _passingScore;
            set { SetProperty(ref _passingScore, value); }
        }

        /// <summary>
        /// True only when both scores fall between 0 and 100 inclusive.
        /// </summary>
        public override bool IsValid()
        {
            return IsValidPercentage(PassingScore) && IsValidPercentage(ViewingPercentageRequired);
        }

        /// <summary>
        /// Each out-of-range score is reset on its own. For example, a PassingScore of 150 with a
        /// ViewingPercentageRequired of 50 ends as 80 and 50.
        /// </summary>
        public override void FixWithDefaultValueIfInvalid()
        {
            if (!IsValidPercentage(PassingScore))
            {
                PassingScore = DefaultPassingScore;
            }

            if (!IsValidPercentage(ViewingPercentageRequired))
            {
                ViewingPercentageRequired = DefaultViewingPercentageRequired;
            }
        }

        /// <summary>
        /// Accepts 0 through 100; the upper bound is the 100 held in
        /// DefaultViewingPercentageRequired.
        /// </summary>
        private bool IsValidPercentage(int score)
        {
            return score >= 0 && score <= DefaultViewingPercentageRequired;
        }

        /// <summary>
        /// Compares the version enum and every edited field but not Identifier, so two instances
        /// with different GUIDs still count as equal.
        /// </summary>
        public bool Equals(SCORMData scormData)
        {
            return SelectedVersion.Version == scormData.SelectedVersion.Version &&
                   CourseTitle == scormData.CourseTitle &&
                   Description == scormData.Description &&
                   Language == scormData.Language &&
                   LessonTitle == scormData.LessonTitle &&
                   PassingScore == scormData.PassingScore &&
                   ViewingPercentageRequired == scormData.ViewingPercentageRequired;
        }
    }
}
