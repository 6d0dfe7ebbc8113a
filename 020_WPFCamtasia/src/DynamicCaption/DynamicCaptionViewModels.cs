/*
 * Defines the two dynamic caption styles, a view model for each style, and a transcript that pairs
 * a source id with its words. A style's display name is the enum name and its model name is that
 * name lowercased, so Scrolling gives "Scrolling" and "scrolling".
 * TranscriptFromMediaKeyframeFactory builds each transcript by asking the injected gate for the
 * transcription words and attaching the requested source id.
 */
using InteropDependencies;
using InteropDependencies.DynamicCaption;
using WPFCommonFiles.Interfaces;
using System;
using System.Collections.Generic;

namespace WPFCamtasia.DynamicCaption
{
    public enum DynamicCaptionStyle
    {
        Block,
        Scrolling
    }

    public class DynamicCaptionStyleViewModel
    {
        public DynamicCaptionStyleViewModel(DynamicCaptionStyle style)
        {
            Style = style;
            DisplayName = Style.ToString();
            // This lowercase form is what the drag behavior sends as StyleName.
            ModelName = Style.ToString().ToLower();
        }

        public DynamicCaptionStyle Style { get; }
        public string DisplayName { get; }
        public string ModelName { get; }
    }

    public class Transcript
    {
        public ObjectId SourceId { get; set; }
        public List<DynamicCaptionWord> Words { get; private set; } = new List<DynamicCaptionWord>();
        public Transcript(ObjectId sourceId, List<DynamicCaptionWord> words)
        {
            SourceId = sourceId;
            // A null list keeps the empty default, so Words is not null after construction.
            if (words != null)
            {
                Words = words;
            }
        }
    }

    public interface ITranscriptFactory
    {
        Transcript CreateTranscript(ObjectId sourceID);
    }

    public class TranscriptFromMediaKeyframeFactory : ITranscriptFactory
    {
        IDynamicCaptionGate _dynamicCaptionGate;
        
        public TranscriptFromMediaKeyframeFactory(IDynamicCaptionGate dynamicCaptionGate)
        {
            _dynamicCaptionGate = dynamicCaptionGate ?? throw new ArgumentNullException(nameof(dynamicCaptionGate));
        }

        public Transcript CreateTranscript(ObjectId sourceID)
        {
            // The gate is called with no arguments, so the words do not depend on sourceID; the id
            // is only attached to the result.
            List<DynamicCaptionWord> words = _dynamicCaptionGate.GetTranscriptionWords();
            return new Transcript(sourceID, words);
        }
    }
}
