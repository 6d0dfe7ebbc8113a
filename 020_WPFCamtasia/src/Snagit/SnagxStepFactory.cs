/*
 * Turns a source file into a list of steps: an overview entry at index 0 followed by one entry for
 * each title that the media bin gate reports.
 */
using InteropDependencies.MediaBin;
using WPFCommonFiles.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using WPFElementsRes.Properties;

namespace WPFCamtasia.Snagit
{
    public class SnagxStepFactory : ISnagxStepFactory
    {
        private readonly IMediaBinGate _mediaBinGate;

        public SnagxStepFactory(IMediaBinGate mediaBinGate)
        {
            _mediaBinGate = mediaBinGate ?? throw new ArgumentNullException(nameof(mediaBinGate));
        }

        public IEnumerable<SnagxStepViewModel> GetSnagxSteps(string sourceFilePath)
        {
            if (!_mediaBinGate.IsSnagxMediaCollection(sourceFilePath))
            {
                // A source that is not a Snagx collection gives an empty sequence rather than
                // null.
                return Array.Empty<SnagxStepViewModel>();
            }

            var titles = _mediaBinGate.GetSnagxStepTitles(sourceFilePath);

            // Title positions are shifted by one to follow the overview entry, so titles A and B
            // give (0, overview), (1, A), (2, B); the view models are created as the sequence is
            // enumerated.
            return new[] { new SnagxStepViewModel(0, Resources.IDS_Step_Capture_Overview) }
                    .Concat(titles.Select((title, index) => new SnagxStepViewModel(index + 1, title)));
        }
    }
}
