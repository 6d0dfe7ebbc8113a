/*
 * Event data carrying the quiz tab type to switch to, fixed at construction and read-only
 * afterwards.
 */
using System;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.EventArguments
{
    public class SwitchQuizTabEventArgs : EventArgs
    {
        public SwitchQuizTabEventArgs(QuizTabType quizTabType)
        {
            QuizTabType = quizTabType;
        }
        
        public QuizTabType QuizTabType { get; }
    }
}
