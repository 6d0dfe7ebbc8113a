/*
 * Reports caption import, export and speech-to-text events to the IAnalyticsGate under the
 * Closed_Captions category. The four import and export methods pass a fixed text base and the
 * caption file path to one helper. That helper derives an upper-case file type from the path's
 * extension and sends the base and the type joined by a space.
 */
using CamtasiaGeneration.Analytics;
using InteropDependencies.Analytics;
using System;
using System.IO;

namespace WPFCommonFiles.Analytics
{
    public class ClosedCaptionAnalyticsEventTracker : IClosedCaptionAnalyticsEventTracker
    {
        public ClosedCaptionAnalyticsEventTracker(IAnalyticsGate analyticsGate)
        {
            _analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
        }

        public void ImportedCaptionsSuccessfully(string captionFile)
        {
            TrackClosedCaptionEvent(_importSuccessEventBase, captionFile);
        }

        public void ImportCaptionsFailed(string captionFile)
        {
            TrackClosedCaptionEvent(_importFailureEventBase, captionFile);
        }

        public void ExportedCaptionsSuccessfully(string captionFile)
        {
            TrackClosedCaptionEvent(_exportSuccessEventBase, captionFile);
        }

        public void ExportedCaptionsFailed(string captionFile)
        {
            TrackClosedCaptionEvent(_exportFailureEventBase, captionFile);
        }

        public void AddedSpeechToTextCaptions()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Closed_Captions, AnalyticsEventTypes.Speech_To_Text_Closed_Captions);
        }

        private void TrackClosedCaptionEvent(string eventBase, string captionFile)
        {
            // The AnalyticsEventTypes aren't convertible into strings.  It is further complexed by how the file type is simply
            // taken from the file extension, whether there is a string representation for it or not.  Hence, appending here.
            var extension = Path.GetExtension(captionFile);
            // A path with no extension, or a null path, sends nothing, so such files leave no
            // event at all, whether the operation succeeded or failed.
            if (string.IsNullOrEmpty(extension))
            {
                return;
            }

            var fileType = extension;
            // Both SAMI spellings, in any letter case, collapse to one label so that they report
            // as a single type.
            if (extension.ToLower().Equals(".sami") || extension.ToLower().Equals(".smi"))
            {
                fileType = _samiSMI;
            }
            // Only the first dot is removed; the extension from Path.GetExtension holds exactly
            // one, leading dot, and the SMI/SAMI label has none. Example: "subs.srt" gives ".srt",
            // then "srt", and the event reads "Caption Import Success SRT".
            int endIndex = fileType.IndexOf('.');
            if (endIndex >= 0)
            {
                fileType = fileType.Remove(endIndex, 1);
            }

            _analyticsGate.Track(AnalyticsCategoryTypes.Closed_Captions, eventBase + " " + fileType.ToUpper());
        }

        private const string _importSuccessEventBase = "Caption Import Success";
        private const string _importFailureEventBase = "Caption Import Failure";
        private const string _exportSuccessEventBase = "Caption Export Success";
        private const string _exportFailureEventBase = "Caption Export Failure";
        private const string _samiSMI = "SMI/SAMI";

        private readonly IAnalyticsGate _analyticsGate;
    }
}
