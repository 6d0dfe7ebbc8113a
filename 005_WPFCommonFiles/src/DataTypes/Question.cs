using System.Collections.Generic;
using InteropDependencies.PropertiesPanel;

namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// One quiz question as the engine reports it in QuizEventArgs. Answers may be null, which the
    /// panel reads as no answers.
    /// </summary>
    public class Question
    {
        public QuestionType Type { get; set; }
        public string QuestionText { get; set; }
        public bool Collapsed { get; set; }
        public bool IsTrue { get; set; }
        public List<QuestionAnswer> Answers { get; set; }
        public bool DisplayFeedback { get; set; }
        public FeedbackActionType CorrectAction { get; set; }
        public string CorrectFeedback { get; set; }
        public string CorrectUrl { get; set; }
        public double CorrectJumpTime { get; set; }
        public Marker CorrectMarker { get; set; }
        public long CorrectMarkerTime { get; set; }
        public FeedbackActionType IncorrectAction { get; set; }
        public string IncorrectFeedback { get; set; }
        public string IncorrectUrl { get; set; }
        public double IncorrectJumpTime { get; set; }
        public Marker IncorrectMarker { get; set; }
        public long IncorrectMarkerTime { get; set; }
    }
}
