/*
 * Relays quiz requests, adding a question or switching to a given quiz tab, as events to any
 * subscriber. With no subscriber the calls do nothing.
 */
using System;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.EventArguments;

namespace WPFCommonFiles.Mediators
{
    public class QuizMediator : IQuizMediator
    {
        public event EventHandler<SwitchQuizTabEventArgs> SwitchQuizTabRequested;
        public event EventHandler AddNewQuestionRequested;

        public void AddNewQuestion()
        {
            AddNewQuestionRequested?.Invoke(this, EventArgs.Empty);
        }

        public void SwitchQuizTab(QuizTabType quizTabType)
        {
            SwitchQuizTabRequested?.Invoke(this, new SwitchQuizTabEventArgs(quizTabType));
        }
    }
}
