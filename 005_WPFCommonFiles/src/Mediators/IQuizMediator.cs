/*
 * Relays quiz tab switches and new-question requests. Each method has a matching event, and the
 * tab type travels in SwitchQuizTabEventArgs.
 */
using System;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.EventArguments;

namespace WPFCommonFiles.Mediators
{
    public interface IQuizMediator
    {
        void SwitchQuizTab(QuizTabType quizTabType);

        event EventHandler<SwitchQuizTabEventArgs> SwitchQuizTabRequested;

        void AddNewQuestion();

        event EventHandler AddNewQuestionRequested;
    }
}
